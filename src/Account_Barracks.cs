using System;
using System.Linq;
using TorlaNex.MightAndMayhem.Client.Data;
using UnityEngine;

public partial class Account // From Account.cs
{
    #region Barracks Events

    /// <summary>Raised when the roster as a whole changed, so the barracks UI redraws.</summary>
    public static event Action BarracksModified;

    /// <summary>Each of these carries the Guid of the hero that changed.</summary>
    public static event Action<Guid> CharacterModified;
    public static event Action<Guid> CharacterBoostModified;
    public static event Action<Guid> CharacterLevelModified;
    public static event Action<Guid> CharacterEvolutionModified;
    public static event Action<Guid> CharacterSkinModified;
    public static event Action<Guid> CharacterDestroyed;
    public static event Action<Guid> CharacterEquipmentModified;

    #endregion

    #region Barracks Fields

    /// <summary>
    /// Orbs spent locally on one hero and not yet sent; CommitBoostCharacter sends them as one
    /// boost request for BoostTrackerId.
    /// </summary>
    static int BoostTracker;
    static Guid BoostTrackerId = Guid.Empty;
    static bool isBoosting;

    /// <summary>The hero waiting for the dismiss confirmation; Guid.Empty when none is pending.</summary>
    static Guid destroyCharacterConfirmationId = Guid.Empty;

    // The pending equip / unequip choice, kept until the confirmation alert calls back.
    static Guid confirmEquip_CharacterId;
    static Guid confirmEquip_ItemId;
    static int confirmEquip_ItemSlot;
    static Guid confirmUnequip_CharacterId;
    static int confirmUnequip_ItemSlot;

    #endregion

    #region Barracks Members

    /// <summary>True when the account owns a hero of this CharacterId.</summary>
    public static bool HasCharacter(int id)
    {
        return account.CHaracters.Any((c) => c.CharacterId == id);
    }

    /// <summary>True when the account owns the hero with this Guid.</summary>
    public static bool HasCharacter(Guid characterGuid)
    {
        return GetCharacterByGuid(characterGuid) != null;
    }

    /// <summary>Returns the owned hero with this Guid, or null when the barracks hold none.</summary>
    public static CharacterData GetCharacterByGuid(Guid characterGuid)
    {
        foreach (CharacterData character in account.CHaracters)
        {
            if (character.CharacterGuid == characterGuid)
                return character;
        }
        return null;
    }

    /// <summary>
    /// Appends a hero sent by the server to the roster. GameOperations.CharacterModifiedServerOp
    /// calls this only for a Guid it did not find, so the hero is always new here.
    /// </summary>
    public static void AddCharacter(CharacterData characterData)
    {
        account.CHaracters.Add(characterData);

        if (CharacterModified != null) { CharacterModified(characterData.CharacterGuid); }
        if (BarracksModified != null) { BarracksModified(); }
    }

    /// <summary>
    /// Finishes a training hero at once for gems through ReviveCharacter, which pays and finishes
    /// a hero that is already training. The gems are checked here first, because ReviveCharacter
    /// turns a hero it cannot pay for into a fallen one. The source (the screen that asked) is only
    /// logged.
    /// </summary>
    public static bool FinishTraining(Guid characterGuid, string source)
    {
        CharacterData characterData = GetCharacterByGuid(characterGuid);
        if (characterData == null)
        {
            Debug.LogErrorFormat("Account.FinishTraining : Invalid character Guid[{0}] No Character exists in Barracks with that cID.", characterGuid);
            return false;
        }

        if (!characterData.IsTraining)
        {
            Debug.LogWarningFormat("Account.FinishTraining : Character [{0}] is not training.", characterGuid);
            return false;
        }

        var finishCost = GameMetadata.GetCostAdjustmentForSaleType(SaleTypes.FinishInstantly, characterData.FinishTrainingCost);
        if (Gems < finishCost)
        {
            // Notify user about not enough gems.
            ModalGemOffer.Show(finishCost);
            return false;
        }

        Analytics.EGGLog("hero_finish_training", -finishCost, characterData.CharacterId, source);

        return ReviveCharacter(characterGuid);
    }

    /// <summary>
    /// The CharacterId the player owns most copies of; a tie goes to the one with the higher
    /// level. Zero for an empty roster.
    /// </summary>
    public static int Analytic_FavoriteFighter
    {
        get
        {
            if (account.CHaracters.Count == 0)
                return 0;

            return account.CHaracters
                .GroupBy((c) => c.CharacterId)
                .OrderByDescending((g) => g.Count())
                .ThenByDescending((g) => g.Max((c) => c.Level))
                .First().Key;
        }
    }

    #endregion
}
