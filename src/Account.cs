/*
 * Keeps the player's heroes, currencies and map choices in step with the server. Most hero actions
 * follow the same order: check the request against GameMetadata and the account, change local data
 * at once, raise the static change events, then send a GameOperations request. Orb boosts are
 * batched: BoostCharacter adds orbs to a shared tracker bound to one hero, and
 * CommitBoostCharacter sends the total and clears it, so a pending batch must be committed before
 * another hero is boosted or a hero evolves. Destroying a hero takes two steps: DestroyCharacter
 * stores the guid in a static field and shows a dialog whose Yes option runs
 * DestroyCharacterConfirmed. Map mode, zone and mission live in PlayerPrefs as strings, and map
 * chests use a four-hour local cooldown.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using TorlaNex.MightAndMayhem.Client.Data;
using TorlaNex.MightAndMayhem.Client.Models;
using TorlaNex.AppUtilities;
using TorlaNex.Social.Models;

public partial class Account
{
    #region Static Members

    /// <summary>
    /// Finishes a hero's training at once for gems. Returns false for an unknown guid or too few
    /// gems. On success it deducts the adjusted finish cost, sets CompletionTime to now, raises the
    /// modified events, fires any logged training alert and sends the cost with the finish request.
    /// </summary>
    public static bool ReviveCharacter(Guid characterGuid)
    {
        CharacterData characterData = GetCharacterByGuid(characterGuid);
        if (characterData == null)
        {
            Debug.LogErrorFormat("Account.ReviveCharacter : Invalid character Guid[{0}] No Character exists in Barracks with that cID.", characterGuid);
            return false;
        }

        // A CompletionTime equal to DataUtils.MaxValue marks a hero that is not training. It is
        // given a completion time first, so the instant finish below works the same way for it.
        bool provisional = characterData.CompletionTime == DataUtils.MaxValue;
        if (provisional)
        {
            var cost = characterData.TrainingTimeCost;
            // The training cost is used as seconds after the FastChampions adjustment. For
            // example, an adjusted cost of 3600 sets completion one hour from now, which is then
            // replaced if the finish succeeds.
            cost = GameMetadata.GetCostAdjustmentForSaleType(SaleTypes.FastChampions, cost);
            characterData.CompletionTime = ServerTime.Now.AddSeconds(cost);
        }

        // Priced with the FinishInstantly adjustment. This same value is checked, deducted and
        // passed to the server request, so all three agree.
        var finishCost = GameMetadata.GetCostAdjustmentForSaleType(SaleTypes.FinishInstantly, characterData.FinishTrainingCost);
        if (Gems < finishCost)
        {
            // Notify user about not enough gems.
            ModalGemOffer.Show(finishCost);
            // If the player cannot pay, a hero given a provisional completion time above is put
            // back to "not training"; a hero already training keeps its time.
            if (provisional)
                characterData.CompletionTime = DataUtils.MaxValue;
            return false;
        }

        Gems -= (finishCost);
        characterData.CompletionTime = ServerTime.Now;
        
        //update character item in the pool
        if (CharacterModified != null) { CharacterModified(characterGuid); }
        //update the UI
        if (BarracksModified != null) { BarracksModified(); }

        // The logged alert for this hero is fired now because its training ends here. The entry
        // stays in TrainingLog; TrainingCompleted removes it.
        if (ins.TrainingLog.ContainsKey(characterGuid))
        {
            AlertManager.TriggerEvent(ins.TrainingLog[characterGuid]);
        }

        GameOperations.RequestFinishTraining(characterGuid, finishCost);
        return true;
    }

    /// <summary>
    /// Calls FinishTraining with the "Barracks" source for each hero whose IsTraining is set.
    /// Heroes that are not training are skipped.
    /// </summary>
    public static void FinishAllTraining()
    {
        foreach (var character in account.CHaracters)
        {
            if (character.IsTraining)
                FinishTraining(character.CharacterGuid, "Barracks");
        }
    }

    /// <summary>
    /// Only checks that the id exists in metadata and is not already owned, then sends the request.
    /// No currency or roster change happens locally, and true means the request was sent, not that
    /// the purchase went through.
    /// </summary>
    public static bool PurchaseCharacter(int id)
    {
        if (!GameMetadata.Characters.ContainsKey(id))
        {
            Debug.LogError("Account.PurchaseCharacter : Invalid Character ID [" + id + "]");
            return false;
        }

        if (HasCharacter(id))
        {
            Debug.LogError("Account.PurchaseCharacter : Character ID [" + id + "] is already owned.");
            return false;
        }

        Character character = GameMetadata.Characters[id];

        GameOperations.RequestPurchaseCharacter(character.CharacterID);
        return true;
    }

    /// <summary>
    /// Same checks as PurchaseCharacter, but the result is reported through callbacks.
    /// completedHandler runs right after the request is sent, without waiting for a reply. Both
    /// handlers are invoked directly, so whichever one the path reaches must be non-null.
    /// </summary>
    public static void SpecialPurchaseCharacter(int id, Action completedHandler, Action failedHandler)
    {
        if (!GameMetadata.Characters.ContainsKey(id))
        {
            Debug.LogError("Account.SpecialPurchaseCharacter : Invalid Character ID [" + id + "]");
            failedHandler();
            return;
        }

        if (HasCharacter(id))
        {
            Debug.LogError("Account.SpecialPurchaseCharacter : Character ID [" + id + "] is already owned.");
            failedHandler();
            return;
        }

        Character character = GameMetadata.Characters[id];

        GameOperations.RequestSpecialPurchaseCharacter(character.CharacterID);
        completedHandler();
    }

    /// <summary>
    /// Same id and ownership checks as PurchaseCharacter, but sends the early-purchase request.
    /// Returns true once the request is sent.
    /// </summary>
    public static bool EarlyPurchaseCharacter(int id)
    {
        if (!GameMetadata.Characters.ContainsKey(id))
        {
            Debug.LogError("Account.EarlyPurchaseCharacter : Invalid Character ID [" + id + "]");
            return false;
        }

        if (HasCharacter(id))
        {
            Debug.LogError("Account.EarlyPurchaseCharacter : Character ID [" + id + "] is already owned.");
            return false;
        }

        Character character = GameMetadata.Characters[id];

        GameOperations.RequestEarlyPurchaseCharacter(character.CharacterID);
        return true;
    }

    /// <summary>
    /// Spends orbs on one hero's level progress locally and adds them to the BoostTracker batch,
    /// which CommitBoostCharacter later sends. Returns true only when no level was gained and the
    /// hero is still below the maximum level, so a caller can keep boosting. Returns false when a
    /// level was gained, at max level or when there is nothing to spend.
    /// </summary>
    public static bool BoostCharacter(Guid characterGuid, int amount)
    {
        CharacterData characterData = GetCharacterByGuid(characterGuid);
        if (characterData == null)
        {
            Debug.LogErrorFormat("Account.BoostCharacter : Invalid character Guid[{0}] No Character exists in Barracks with that cID.", characterGuid);
            return false;
        }

        // Clamps the request to the orbs held. With 0 orbs the amount becomes 0, and the method
        // returns false after claiming the tracker.
        if (Orbs < amount)
            amount = Orbs;

        // A batch left for a different hero is sent first, so the tracker only ever holds orbs for
        // one hero.
        if (BoostTrackerId != characterGuid
            && BoostTracker > 0)
        {
            CommitBoostCharacter();
        }

        if (characterData.Level >= DataUtils.MaximumCharacterLevel)
        {
            ModalPushAlert.ShowAlert(Localization.GetString(Localization.CommonStrings.MaxLevelReached), string.Empty, 0);
            CommitBoostCharacter();
            return false;
        }
        // The tracker is claimed for this hero even when the amount turns out to be zero.
        BoostTrackerId = characterGuid;
        if (amount <= 0)
            return false;

        //Adjust amount to length of potential level.
        if (characterData.GetProjectedLevelForBoostAdjustment(amount) > characterData.Level)
        {
            // Counts down to the largest amount that still leaves the projected level unchanged,
            // then adds one. This gives the smallest amount that reaches the next level. For
            // example, if 30 more orbs finish the level and 50 are offered, the loop stops at 29
            // and the amount becomes 30, leaving 20 orbs unspent.
            for (; amount > 0 && characterData.GetProjectedLevelForBoostAdjustment(amount) > characterData.Level; amount--)
            {
            }
            amount++;
        }

        var initialLevel = characterData.Level;
        // Remaining training seconds are captured before Level changes. A hero that is not
        // training (MaxValue) gets 0, which later means CompletionTime is left untouched.
        var cachedCompletionTime = characterData.CompletionTime == DataUtils.MaxValue ? 0 : characterData.TrainingTimeRemaining;

        // Stays true until CommitBoostCharacter actually sends a batch.
        isBoosting = true;

        Orbs -= amount;

        characterData.Boost += amount;         
        
        BoostTracker += amount;

        // Raise some event telling any listeners that a CharacterData Object was modified.
        if (CharacterBoostModified != null) { CharacterBoostModified(characterGuid); }

        // Only one level step is checked here, unlike the loop in BoostCharacter_Local. The
        // trimming above sizes the amount for a single level-up, and any leftover Boost carries
        // into the new level.
        int requiredBoost = CharacterData.GetBoostRequirementForLevel(characterData.Level);
        if (characterData.Boost >= requiredBoost)
        {
            characterData.Boost = characterData.Boost - requiredBoost;
            characterData.Level += 1;
            //the completion time upon levelling will be invalidated in the server, so update it immediately here
            if (cachedCompletionTime != 0)
                characterData.CompletionTime = ServerTime.Now.AddSeconds(cachedCompletionTime);

            if (CharacterLevelModified != null) { CharacterLevelModified(characterGuid); }
        }

        if (CharacterModified != null) { CharacterModified(characterGuid); }

        // Example: a boost that gains a level returns false, and one that only adds progress below
        // max level returns true.
        return characterData.Level == initialLevel && characterData.Level < DataUtils.MaximumCharacterLevel;
    }

    public static void CommitBoostCharacter()
    {
        // Nothing is sent for an empty batch or an unclaimed tracker. If the hero is no longer
        // owned, its batch is dropped unsent, so it never reaches another hero.
        if (BoostTracker > 0
            && BoostTrackerId != Guid.Empty)
        {
            if (!HasCharacter(BoostTrackerId))
            { 
                BoostTracker = 0;
                BoostTrackerId = Guid.Empty;
                return;
            }

            // Cleared only on the path that sends a request, not when the batch is dropped.
            isBoosting = false;

            // A single request carries the total of every BoostCharacter call since the last
            // commit. For example, three boosts of 10 orbs send 30.
            GameOperations.RequestBoostCharacter(BoostTrackerId, BoostTracker);
            BoostTracker = 0;
            BoostTrackerId = Guid.Empty;
        }
    }

    /// <summary>
    /// Applies boost progress to a hero without spending orbs, touching the tracker or sending a
    /// request. The amount is ignored at max level or when it is not positive.
    /// </summary>
    public static void BoostCharacter_Local(Guid characterGuid, int amount)
    {
        CharacterData characterData = GetCharacterByGuid(characterGuid);
        if (characterData == null)
        {
            Debug.LogErrorFormat("Account.BoostCharacter_Local : Invalid character Guid[{0}] No Character exists in Barracks with that cID.", characterGuid);
            return;
        }

        if (characterData.Level >= DataUtils.MaximumCharacterLevel)
        {
            return;
        }

        if (amount <= 0)
            return;

        characterData.Boost += amount;

        int requiredBoost = CharacterData.GetBoostRequirementForLevel(characterData.Level);
        // Loops so that a large amount can give several levels, recomputing the requirement after
        // each one. For example, Boost 0 plus 250 with requirements of 100 then 120 gives two
        // levels and leaves Boost at 30. Each level logs analytics and raises
        // CharacterLevelModified. CharacterModified is raised once after the loop.
        while (characterData.Boost >= requiredBoost)
        {
            characterData.Boost -= requiredBoost;
            characterData.Level += 1;
            Analytics.EGGLog("hero_level_up", requiredBoost, characterData.CharacterId);
            // Update required boost after character level update.
            requiredBoost = CharacterData.GetBoostRequirementForLevel(characterData.Level);
            // Read after Level has already been raised, on every pass. A hero that is not training
            // (MaxValue) keeps its CompletionTime.
            var cachedCompletionTime = characterData.CompletionTime == DataUtils.MaxValue ? 0 : characterData.TrainingTimeRemaining;
            //the completion time upon levelling will be invalidated in the server, so update it immediately here
            if (cachedCompletionTime != 0)
                characterData.CompletionTime = ServerTime.Now.AddSeconds(cachedCompletionTime);

            if (CharacterLevelModified != null) { CharacterLevelModified(characterGuid); }
            
        }
        if (CharacterModified != null) { CharacterModified(characterGuid); }
    }

    /// <summary>
    /// Evolves a hero for gold. CanEvolve checks the current evolution and level. The cost comes
    /// from GetEvolutionCost with the HeroEvolution adjustment. Gold is deducted locally, then
    /// Evolution is raised, events fire and the upgrade request is sent.
    /// </summary>
    public static void UpgradeCharacter(Guid characterGuid)
    {
        CharacterData characterData = GetCharacterByGuid(characterGuid);

        if (characterData == null)
        {
            Debug.LogErrorFormat("Account.UpgradeCharacter : Invalid character Guid[{0}] No Character exists in Barracks with that cID."
                , characterGuid);
            return;
        }

        var characterMetadata = characterData.GetMetadata();

        if (!characterMetadata.CanEvolve(characterData.Evolution, characterData.Level))
        {
            Debug.LogWarning("Account.UpgradeCharacter : This character is at Max Upgrade.");
            ModalPushAlert.ShowAlert(Localization.GetString(Localization.CommonStrings.MaxUpgradeReached), string.Empty, 0);
            return;
        }
        int cost = characterMetadata.GetEvolutionCost(characterData.Evolution);
        cost = GameMetadata.GetCostAdjustmentForSaleType(SaleTypes.HeroEvolution, cost);

        if (!ins.CanPurchase(CurrencyTypes.Gold, cost))
        {
            Debug.LogWarning("Account.UpgradeCharacter : Not enough Currency.");
            ModalPushAlert.ShowAlert(Localization.GetString(Localization.CommonStrings.NotEnoughX, DisplayUtils.GetCurrencyIcon(CurrencyTypes.Gold)), string.Empty, 0);
            return;
        }

        Gold -= cost;

        // Any pending boost batch is sent ahead of the upgrade request, and before Evolution
        // changes.
        CommitBoostCharacter();
        characterData.Evolution += 1;

        Analytics.EGGLog("hero_evolve", -cost, characterData.CharacterId);

		// Makes this hero the default selection in BarracksMenu.
		BarracksMenu.DefaultCharacterTarget = characterData.CharacterGuid;
        //updated the model
        if (CharacterModified != null) {CharacterModified(characterGuid); }
        if (CharacterEvolutionModified != null) { CharacterEvolutionModified(characterGuid); }

        GameOperations.RequestUpgradeCharacter(characterGuid);
    }

    /// <summary>
    /// Changes only local state through Kill, logs the evolution name and raises CharacterModified.
    /// No server request is sent here.
    /// </summary>
    public static bool KillCharacter(Guid characterGuid)
    {
        CharacterData characterData = GetCharacterByGuid(characterGuid);
        if (characterData == null)
        {
            Debug.LogError("Account.KillCharacter : Invalid Barracks ID[" + characterGuid + "] - Barracks contains no character with this ID.");
            return false;
        }

        characterData.Kill();
        Analytics.LogEvent("Character", "Defeated", characterData.GetEvolution().Name, 0);
        
        if (CharacterModified != null) { CharacterModified(characterGuid); }
        
        return true;
    }

    /// <summary>
    /// Asks for confirmation instead of destroying at once. The guid goes into a static field
    /// because the dialog's Yes action takes no arguments. The orb reward in the text comes from
    /// GetDestroyValue at the hero's current level. The No option has a null action and does
    /// nothing.
    /// </summary>
    public static void DestroyCharacter(Guid characterGuid)
    {
        CharacterData characterData = GetCharacterByGuid(characterGuid);


        if (characterData == null)
        {
            Debug.LogErrorFormat("Account.DestroyCharacter : Invalid Barracks ID[{0}] - Barracks contains no character with this ID.", characterGuid);
            return;
        }

        destroyCharacterConfirmationId = characterGuid;
        
        string title = Localization.GetString(Localization.CommonStrings.Confirm);
        string description = Localization.GetString(Localization.CommonStrings.ConfirmDestroyHero, characterData.GetName(), LogCharacters.Orb, characterData.GetMetadata().GetDestroyValue(characterData.Level));

        System.Collections.Generic.Dictionary<string, Action> optionDict = new System.Collections.Generic.Dictionary<string, Action>();
        optionDict.Add(Localization.GetString(Localization.CommonStrings.Yes), DestroyCharacterConfirmed);
        optionDict.Add(Localization.GetString(Localization.CommonStrings.No), null);

        ModalAlert.ShowAlert(title, description, optionDict);

    }

    /// <summary>
    /// Runs from the dialog's Yes option. The early return for Guid.Empty makes a second run after
    /// completion do nothing, because the field is cleared at the end.
    /// </summary>
    private static void DestroyCharacterConfirmed()
    {
        if (destroyCharacterConfirmationId == Guid.Empty)
            return;

        var characterData = GetCharacterByGuid(destroyCharacterConfirmationId);

        if (characterData == null)
        {
            Debug.LogErrorFormat("Account.DestroyCharacter : Invalid Barracks ID[{0}] - Barracks contains no character with this ID.", destroyCharacterConfirmationId);
            return;
        }

        
        // Uses the same GetDestroyValue(Level) as the dialog text, so the reward shown and the
        // reward paid agree unless the level changed in between.
        var reward = characterData.GetMetadata().GetDestroyValue(characterData.Level);
        Orbs += reward;
     
        Analytics.EGGLog("hero_dismiss", reward, characterData.CharacterId);

        //update the model
        account.CHaracters.Remove(characterData);

        // The event and the request both read the stored guid, so the field is cleared only after
        // both.
        if (CharacterDestroyed != null) { CharacterDestroyed(destroyCharacterConfirmationId); }

        GameOperations.RequestDestroyCharacter(destroyCharacterConfirmationId);

        destroyCharacterConfirmationId = Guid.Empty;
    }

    public static List<int> GetCharacterPool(int rarity)
    {
        // Uses a castle level of 100 and includes previous levels.
        return GetCharacterPool(rarity, 100);
    }

    public static List<int> GetCharacterPool(int rarity, int castleLevel, bool includePreviousLevels = true)
    {
        // Takes the metadata pool for the castle level and keeps only ids whose metadata Rarity
        // equals the requested rarity.
        List<int> pool = GameMetadata.GetCharacterPool(castleLevel, includePreviousLevels).Where((c) => GameMetadata.Characters[c].Rarity == rarity).ToList();

        // When castleLevel is 1 or earlier levels are included, each of four fixed character ids
        // is appended, but only if its metadata rarity matches and the account owns a hero with
        // that CharacterId.
        if (castleLevel == 1 || includePreviousLevels) {
            if ((GameMetadata.Characters[29].Rarity == rarity)
                && (account.CHaracters.Any((c) => c.CharacterId == 29))) {
                pool.Add(29);
            }
            if ((GameMetadata.Characters[1059].Rarity == rarity)

                && (account.CHaracters.Any((c) => c.CharacterId == 1059))) {
                pool.Add(1059);
            }
            if ((GameMetadata.Characters[1064].Rarity == rarity) 
                && (account.CHaracters.Any((c) => c.CharacterId == 1064))) {
                pool.Add(1064);
            }
            if ((GameMetadata.Characters[1110].Rarity == rarity) 
                && (account.CHaracters.Any((c) => c.CharacterId == 1110))) {
                pool.Add(1110);
            }
        }
            
        return pool;
    }

    /// <summary>
    /// Opens a crate, using a free crate of that type when the account holds any and gems
    /// otherwise. A free crate lowers the local count and logs "hero_crate_opened". A paid crate
    /// checks and deducts gems and logs the negative cost. Both paths send the same request.
    /// </summary>
    public static bool PurchaseCharacterCrate(CharacterCrateTypes type)
    {
        if (type == CharacterCrateTypes.None)
        {
            Debug.LogErrorFormat("Attempted to purchase a Character Crate of type 'None'");
            return false;
        }

        // Generate an order based on type.
        int cost = 0;
        bool isFreeCrate = false;
        switch (type)
        {
            case CharacterCrateTypes.StandardCrate:
                // Only the standard crate applies a sale adjustment; premium and elite use the
                // base cost. The cost is computed even when a free crate is used, but it is only
                // charged when none is.
                cost = GameMetadata.GetCostAdjustmentForSaleType(SaleTypes.StandardCharacterCrate, DataUtils.GetCharacterCrateCost(type));
                if (account.StandardCharacterCrates > 0)
                {
                    account.StandardCharacterCrates--;
                    isFreeCrate = true;
                }
                break;
            case CharacterCrateTypes.PremiumCrate:
                cost = DataUtils.GetCharacterCrateCost(type);
                if (account.PremiumCharacterCrates > 0)
                {
                    account.PremiumCharacterCrates--;
                    isFreeCrate = true;
                }
                break;
            case CharacterCrateTypes.EliteCrate:
                cost = DataUtils.GetCharacterCrateCost(type);
                if (account.EliteCharacterCrates > 0)
                {
                    account.EliteCharacterCrates--;
                    isFreeCrate = true;
                }
                break;
        }

        if (!isFreeCrate)
        {
            if (!ins.CanPurchase(CurrencyTypes.Gems, cost))
            {
                // Show modal
                ModalGemOffer.Show(cost);
                return false;
            }

            ins.Purchase(CurrencyTypes.Gems, cost);
            Analytics.EGGLog("hero_crate_purchased", -cost, type.ToString());

        } else {
            Analytics.EGGLog("hero_crate_opened", type.ToString());
        }

        GameOperations.RequestPurchaseCharacterCrate(type);

        return true;
    }

    /// <summary>
    /// Makes an owned skin the active one. It needs the hero to be owned, the hero to own the skin
    /// and the skin to exist in the hero's metadata. Then it sets the skin locally, logs it, raises
    /// CharacterSkinModified and sends the request.
    /// </summary>
    public static bool SetActiveSkinPackage(Guid characterGuid, int skinId)
    {
        if (!HasCharacter(characterGuid))
        {
            Debug.LogErrorFormat("Unable to activate skin for unowned character [{0}]", characterGuid);
            return false;
        }

        CharacterData characterData = GetCharacterByGuid(characterGuid);

        if (!characterData.OwnedSkinPackages.Contains(skinId))
        {
            Debug.LogErrorFormat("Character [{0}] does not own the skin package with Id [{1}]", characterData.GetName(), skinId);
            return false;
        }

        Character characterMetadata = GameMetadata.Characters[characterData.CharacterId];

        if (!characterMetadata.Skins.ContainsKey(skinId))
        {
            Debug.LogErrorFormat("No skin package exist in GameMetadata with Id [{0}]", skinId);
            return false;
        }

        characterData.ActiveSkinPackage = skinId;
        Analytics.EGGLog("skin_equip", skinId, characterMetadata.CharacterID);

        if (CharacterSkinModified != null) { CharacterSkinModified(characterGuid); }

        GameOperations.RequestSetActiveSkinPackage(characterGuid, skinId);

        return true;
    }

    /// <summary>
    /// Buys a skin for a hero and equips it at once. It fails when the hero is unowned, the skin is
    /// already owned or the skin is missing from metadata.
    /// </summary>
    public static bool PurchaseCharacterSkin(Guid characterGuid, int skinId)
    {
        if (!HasCharacter(characterGuid))
        {
            Debug.LogErrorFormat("Unable to activate skin for unowned character [{0}]", characterGuid);
            return false;
        }

        CharacterData characterData = GetCharacterByGuid(characterGuid);

        if (characterData.OwnedSkinPackages.Contains(skinId))
        {
            Debug.LogErrorFormat("Character [{0}] already owns the skin package with Id [{1}]", characterData.GetName(), skinId);
            return false;
        }

        Character characterMetadata = GameMetadata.Characters[characterData.CharacterId];

        if (!characterMetadata.Skins.ContainsKey(skinId))
        {
            Debug.LogErrorFormat("No skin package exist in GameMetadata with Id [{0}]", skinId);
            return false;
        }

        CharacterSkin skinPackage = characterMetadata.Skins[skinId];

        int cost = GameMetadata.GetCostAdjustmentForSaleType(SaleTypes.HeroSkin, skinPackage.Cost);
        // Two adjustments stack: the general HeroSkin sale first, then a HeroSkinSpecial
        // adjustment keyed by this SkinId on the already adjusted cost.
        cost = GameMetadata.GetCostAdjustmentForSaleType(SaleTypes.HeroSkinSpecial, cost, skinPackage.SkinId);

        // The currency comes from the skin package. On a shortage, gold skins show a "not enough"
        // alert and all others open the gem offer.
        if (!ins.CanPurchase(skinPackage.CurrencyType, cost))
        {
            Debug.LogWarning("Account.PurchaseSkinPackage : Not enough Currency.");

            if (skinPackage.CurrencyType == CurrencyTypes.Gold)
                ModalPushAlert.ShowAlert(Localization.GetString(Localization.CommonStrings.NotEnoughX, DisplayUtils.GetCurrencyIcon(CurrencyTypes.Gold)), string.Empty, 0);
            else
                ModalGemOffer.Show(cost);

            return false;
        }

        ins.Purchase(skinPackage.CurrencyType, cost);
        characterData.OwnedSkinPackages.Add(skinId);
        characterData.ActiveSkinPackage = skinId;

        if (skinPackage.CurrencyType == CurrencyTypes.Gold)
            Analytics.EGGLog("skin_purchase_gold", skinId, characterMetadata.CharacterID);
        else
            Analytics.EGGLog("skin_purchase_gems", skinId, characterMetadata.CharacterID);

        if (CharacterSkinModified != null) { CharacterSkinModified(characterGuid); }

        GameOperations.RequestPurchaseSkinPackage(characterGuid, skinId);

        return true;
    }

    public static bool HasCharacterSkin(Guid characterGuid, int packageId)
    {
        // Checks ownership first, so an unowned hero gives false instead of a failed lookup.
        if (!HasCharacter(characterGuid))
            return false;

        return GetCharacterByGuid(characterGuid).OwnedSkinPackages.Contains(packageId);
    }

    /// <summary>
    /// Returns deployable heroes first, then all others, with each group sorted by level from
    /// highest to lowest. List.Sort is not stable, so heroes of equal level may come in any order.
    /// </summary>
    public static List<CharacterData> GetSortedCharacters()
    {
        List<CharacterData> deployable = new List<CharacterData>();
        List<CharacterData> missing = new List<CharacterData>();
        List<CharacterData> sortedCharacters = new List<CharacterData>();

        // Split deployable characters from characters in training / dead
        foreach (CharacterData character in account.CHaracters)
        {
            if (character.IsDeployable)
                deployable.Add(character);
            else
                missing.Add(character);
        }

        // Sort characters by level
        deployable.Sort((CharacterData x, CharacterData y) =>
        {
            return y.Level.CompareTo(x.Level);
        });

        missing.Sort((CharacterData x, CharacterData y) =>
        {
            return y.Level.CompareTo(x.Level);
        });

        // Place deployable first.
        foreach (CharacterData character in deployable)
        {
            sortedCharacters.Add(character);
        }

        // Place characters in training in deploy order after deployable and before invalid.
        foreach (CharacterData character in missing)
        {
            sortedCharacters.Add(character);
        }


        return sortedCharacters;
    }


    #endregion

    #region Instance Members

    /// <summary>
    /// Relays GameOperations.OnCharacterModified into the static CharacterModified event.
    /// Init_Barracks subscribes and Reset_Barracks unsubscribes; subscribing twice would raise the
    /// event twice per change.
    /// </summary>
    private void OnCharacterModified(Guid characterGuid)
    {
        if (CharacterModified != null) { CharacterModified(characterGuid); }
    }

    /// <summary>
    /// Expects args[0] to be a boxed Guid; the cast throws for any other type. A null or empty args
    /// array is ignored.
    /// </summary>
    private void TrainingCompleted(object[] args = null)
    {
        if (args == null)
            return;

        if (args.Length == 0)
            return;

        Guid characterGuid = (Guid)args[0];
        if (CharacterModified != null) { CharacterModified(characterGuid); }
        
        if (ins.TrainingLog.ContainsKey(characterGuid))
        {
            // Removing the entry stops ReviveCharacter from firing this hero's alert again.
            ins.TrainingLog.Remove(characterGuid);
        }
    
    }
    private void Init_Barracks()
    {
        GameOperations.OnCharacterModified += OnCharacterModified;
    }

    private void Reset_Barracks()
    {
        GameOperations.OnCharacterModified -= OnCharacterModified;
    }

    #endregion

    #region Static Members : Map Mode

    /// <summary>
    /// PlayerPrefs keys and one-letter stored codes for the map mode.
    /// </summary>
    const string MapModeKey = "map_t";
    const string WORLD_KEY = "w";
    const string ZONE_KEY = "z";
    const string RAID_KEY = "r";
    public static MapModes CurrentMapMode
    {
        get
        {
            // A missing key, the "w" code or any unknown string all read back as WORLD.
            string mapMode = PlayerPrefs.GetString(MapModeKey);
            switch (mapMode)
            {
                case ZONE_KEY: return MapModes.ZONE;
                case RAID_KEY: return MapModes.RAID;
            }
            return MapModes.WORLD;
        }        
        set {
            switch (value)
            {
                case MapModes.RAID: PlayerPrefs.SetString(MapModeKey, RAID_KEY); break;
                case MapModes.ZONE: PlayerPrefs.SetString(MapModeKey, ZONE_KEY); break;
                // Any mode other than RAID or ZONE is stored as WORLD.
                default: PlayerPrefs.SetString(MapModeKey, WORLD_KEY); break;
            }
        }
    }

    #endregion

    #region Static Members : Zone

    const string ZoneKey = "map_cz";
    public static int CurrentZone
    {
        get
        {
            int result = 1;
            // Falls back to zone 1 when the stored string is missing or does not parse. The setter
            // stores any value without checking it against GameMetadata.Zones.
            if(int.TryParse(PlayerPrefs.GetString(ZoneKey), out result))
            {
                return result;
            }
            return 1;
        }

        set
        {                
            PlayerPrefs.SetString(ZoneKey, value.ToString());
        }
    }

    /// <summary>
    /// Returns null and logs an error for an id not in GameMetadata.Zones.
    /// </summary>
    public static Zone GetZone(int id)
    {
        if (!GameMetadata.Zones.ContainsKey(id))
        {
            Debug.LogError("Account.GetZone : Invalid Zone ID[" + id + "] - No Zone exists with this ID in GameMetadata.");
            return null;
        }

        return GameMetadata.Zones[id];
    }

    public static List<Zone> GetAllZones()
    {
        return GameMetadata.Zones.Values.ToList();
    }

    #endregion    

    #region Static Members : Mission

    public static Dictionary<int, Mission> Missions { get { return GameMetadata.Missions; } }
    const string MissionKey = "map_cm";
    public static int CurrentMission
    {
        get
        {
            int result = 1;
            if (int.TryParse(PlayerPrefs.GetString(MissionKey), out result))
            {
                return result;
            }
            return 1;
        }

        set
        {
            // Unknown mission ids are logged and ignored, so the stored mission stays as it was.
            if (!Missions.ContainsKey(value))
            {
                Debug.LogError("Account.CurrentMission : No Mission exists in GameMetaData with ID [" + value + "]");
                return;
            }
            PlayerPrefs.SetString(MissionKey, value.ToString());
        }
    }

    public static Mission GetMission(int id)
    {
        if (!Missions.ContainsKey(id))
        {
            Debug.LogError("Account.GetMission : Invalid Mission ID[" + id + "] - No Mission exists with this ID in GameMetadata.");
            return null;
        }

        return Missions[id];
    }

    /// <summary>
    /// Returns null for an unknown zone, but a list for a known one. Mission ids missing from
    /// metadata are skipped (GetMission logs each), so the list can be shorter than MissionIDs or
    /// empty.
    /// </summary>
    public static List<Mission> GetAllMissionsForZone(int id)
    {
        Zone zone = GetZone(id);
        if (zone == null)
        {
            return null;
        }
        List<Mission> missions = new List<Mission>();
        foreach (int missionId in zone.MissionIDs)
        {
            Mission mission = GetMission(missionId);
            if(mission == null)
            {
                continue;
            }
            missions.Add(mission);
        }
        return missions;
    }

    #endregion

    #region Static Members : Map Chest

    /// <summary>
    /// Does nothing while the cooldown is running. A locked chest only shows its confirmation. An
    /// unlocked chest starts a new four-hour cooldown locally, then sends the request with false.
    /// </summary>
    public static void OpenMapChest(bool isLocked)
    {
        if (account.NextMapChest > ServerTime.Now)
            return;

        if (isLocked)
        {
            OpenLockedChestConfirmation.Show();
        }
        else
        {
            account.NextMapChest = ServerTime.Now.AddHours(4);
            
            GameOperations.RequestOpenMapChest(false);

            Analytics.EGGLog("campaign_open_chest_random_standard");
        }
    }

    /// <summary>
    /// Runs the same four checks as OpenCampaignChest and returns true only when all of them pass.
    /// </summary>
    public static bool CanOpenCampaignChest(int missionId)
    {
        if (!GameMetadata.Missions.ContainsKey(missionId))
            return false;

        if (!GameMetadata.Missions[missionId].HasCampaignChest)
            return false;

        if (!account.CampaignChestUnlocked(missionId))
            return false;

        if (!account.CampaignChestAvailable(missionId))
            return false;

        return true;
    }

    public static void OpenCampaignChest(int missionId)
    {
        if (!GameMetadata.Missions.ContainsKey(missionId))
            return;

        if (!GameMetadata.Missions[missionId].HasCampaignChest)
            return;

        if (!account.CampaignChestUnlocked(missionId))
            return;

        if (!account.CampaignChestAvailable(missionId))
            return;

        // Records the mission in CampaignChests locally before sending the request.
        account.CampaignChests.Add(missionId);
        Analytics.EGGLog("campaign_open_chest_progression", missionId);

        GameOperations.RequestOpenCampaignChest(missionId);
    }

    /// <summary>
    /// Opening a locked chest costs a fixed 100 gems. With too few gems, the gem offer opens with
    /// callbacks. Otherwise the gems are deducted, the four-hour cooldown restarts and the request
    /// is sent with true.
    /// </summary>
    public static void ConfirmOpeningLockedChest()
    {
        int cost = 100;
        if (!ins.CanPurchase(CurrencyTypes.Gems, cost))
        {
            // Notify user about not enough gems.
            ModalGemOffer.Show(cost, ReConfirmOpeningLockedChest_PurchaseSuccess, ReConfirmOpeningLockedChest_PurchaseFailed, ReConfirmOpeningLockedChest_PurchaseCanceled);
            return;
        }

        ins.Purchase(CurrencyTypes.Gems, cost);  

        account.NextMapChest = ServerTime.Now.AddHours(4);
        GameOperations.RequestOpenMapChest(true);

        Analytics.EGGLog("campaign_open_chest_random_locked", -cost);
    }

    /// <summary>
    /// After a successful gem purchase the locked-chest confirmation is shown again, so opening the
    /// chest still needs its own confirmation.
    /// </summary>
    public static void ReConfirmOpeningLockedChest_PurchaseSuccess(OrderStatus order)
    {
		OpenLockedChestConfirmation.Show ();
    }
    public static void ReConfirmOpeningLockedChest_PurchaseFailed(int val)
    {
    }

    public static void ReConfirmOpeningLockedChest_PurchaseCanceled()
    {
    }

    #endregion
}
