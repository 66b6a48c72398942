/*
 * Client-side message handling for accounts, characters and battles. Each Request method builds a
 * ClientOperationItem with an op code, a priority and a serialized payload, then hands it to
 * GameOperationsManager.EnqueueClient. Each ServerOp handler takes a ServerOperationItemModel,
 * deserializes its data with OpSerializer, and then updates the shared Account data,
 * BattleSystem.CurrentBattle or the visible modals and menus. A battle runs through
 * StartBattleServerOp, which sets CurrentBattle and calls BattleManager.Init, then
 * ReceiveBattleEventServerOp for each event, then BattleResultsServerOp, which settles boosts,
 * deaths and campaign progress and opens a results screen. Handlers that need a manager or state
 * that is not ready yet hand their work to AlertManager.RegisterConditionalEvent to run later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TorlaNex.Authentication.Client.Models;
using TorlaNex.MightAndMayhem.Client;
using TorlaNex.MightAndMayhem.Client.Data;
using TorlaNex.MightAndMayhem.Client.Models;
using TorlaNex.MightAndMayhem.Client.Models.BattleSystem;
using TorlaNex.Social.Models;
using UnityEngine;

public static partial class GameOperations
{
    #region ACCOUNT
	/// <summary>
	/// Sends a registration request that links the current account to a social login. Only the
	/// Facebook case exists, so any other provider sends nothing.
	/// </summary>
	public static void RequestRegisterSocialUser(SocialNetworkProviders provider, string DisplayName)
    {
        switch (provider)
        {
            case SocialNetworkProviders.Facebook:
                // Nothing is sent unless the Facebook SDK reports an active login, because the
                // account ID and token below come from its current access token.
                if (Facebook.Unity.FB.IsLoggedIn)
                {
                    // The account, device, application and session GUIDs come from AuthManager, so
                    // AuthManager must be set up before this runs. The display name is tagged with
                    // the current localization language.
                    RegisterUserRequestModel model = new RegisterUserRequestModel()
                    {
                        AccountGuid = AuthManager.accountGuid,
                        DeviceGuid = AuthManager.deviceGuid,
                        ApplicationGuid = AuthManager.ApplicationGuid,
                        SessionGuid = AuthManager.authSessionGuid,
                        DisplayName = DisplayName,
                        DisplayNameLanguageId = Localization.CurrentLanguage,
                        SocialAccountID = Facebook.Unity.AccessToken.CurrentAccessToken.UserId,
                        SocialProvider = provider,
                        SocialToken = Facebook.Unity.AccessToken.CurrentAccessToken.TokenString
                    };
                    // Registration uses Medium priority, unlike the NextAvailable priority used by
                    // the quick character actions below.
                    ClientOperationItem op = new ClientOperationItem()
                    {
                        op = GameClientOps.authRegister,
                        data = OpSerializer<RegisterUserRequestModel>.Serialize(model),
                        priority = GameOpPriorities.Medium
                    };
                    GameOperationsManager.EnqueueClient(op);

                    // The analytics event is logged when the request is enqueued, before any
                    // server reply.
                    Analytics.EGGLog("facebook_connect");
                }
                break;
        }
    }

    public static void RequestValidateSession(Guid SessionGuid)
    {
        // The payload session GUID is read from AuthManager.authSessionGuid.
        ValidateSessionRequestModel model = new ValidateSessionRequestModel()
        {
            SessionGuid = AuthManager.authSessionGuid
        };
        ClientOperationItem op = new ClientOperationItem()
        {
            op = GameClientOps.authValidate,
            data = OpSerializer<ValidateSessionRequestModel>.Serialize(model),
            priority = GameOpPriorities.Medium
        };
        GameOperationsManager.EnqueueClient(op);
    }

    /// <summary>
    /// Raised by CharacterModifiedServerOp with the GUID of a character that was already in the
    /// local list and has just been replaced.
    /// </summary>
    public static event Action<Guid> OnCharacterModified;
    /// <summary>
    /// Handles the server's reply to a character upgrade by removing the items it reports as used
    /// up from the local account. A null response, or a response with no RemovedItems, changes
    /// nothing.
    /// </summary>
    public static void CharacterUpgradedServerOp(ServerOperationItemModel sop)
    {
        CharacterUpgradeResponseModel upgradeResponse = OpSerializer<CharacterUpgradeResponseModel>.Deserialize(sop.data);
        if (upgradeResponse == null || upgradeResponse.RemovedItems == null) return;

        foreach(Guid guid in upgradeResponse.RemovedItems)
        {
            Account.RemoveItem(guid);
        }
    }

    /// <summary>
    /// Upserts one character in the account's list using the server's copy. A match on
    /// CharacterGuid replaces that entry in place; a miss appends it through Account.AddCharacter.
    /// </summary>
    public static void CharacterModifiedServerOp(ServerOperationItemModel sop)
    {
        CharacterData characterDetails = OpSerializer<CharacterData>.Deserialize(sop.data);
        bool foundCharacter =false;

        // A linear search; only the first entry with a matching GUID is replaced, because of the
        // break.
        for (int i = 0; i < Account.account.CHaracters.Count; i++)
        {
            if (Account.account.CHaracters[i].CharacterGuid == characterDetails.CharacterGuid)
            {
                Account.account.CHaracters[i] = characterDetails;
                foundCharacter = true;
                break;
            }
        }

        // Set before the found/not-found branch, so the barracks defaults to this character
        // whether it was just added or only modified.
        BarracksMenu.DefaultCharacterTarget = characterDetails.CharacterGuid;

        // OnCharacterModified fires only when an existing entry was replaced. A newly added
        // character raises no event here.
        if(!foundCharacter)
        {
            Account.AddCharacter(characterDetails);
        }
        else
        {
            if (GameOperations.OnCharacterModified != null)
            {
                GameOperations.OnCharacterModified(characterDetails.CharacterGuid);
            }
        }
    }

    /// <summary>
    /// Uses the same upsert as a modification. If the GUID is already in the list, the entry is
    /// replaced and OnCharacterModified fires.
    /// </summary>
    public static void CharacterAddedServerOp(ServerOperationItemModel sop)
    {
        CharacterModifiedServerOp(sop);
    }

    /// <summary>
    /// If the barracks menu is open, it plays the crate opening itself. Otherwise a standalone
    /// crate modal opens with a single-item list and a null second argument.
    /// </summary>
    public static void CharacterCrateOpenedServerOp(ServerOperationItemModel sop)
    {
        CharacterCrateDataModel cData = OpSerializer<CharacterCrateDataModel>.Deserialize(sop.data);

        if (BarracksMenu.ActiveInstance != null)
        {
            BarracksMenu.ActiveInstance.RemoteOpenCharacterCrate(cData);
        }
        else
        {
            ModalCharacterCrate.Show(new List<CharacterCrateDataModel>() { cData }, null);
        }
    }

    public static void CharacterCratesReceivedServerOp(ServerOperationItemModel sop)
    {
    }

    /// <summary>
    /// After a castle upgrade, a modal opens only when the payload names an unlocked character.
    /// That character's ID is passed as a one-item list.
    /// </summary>
    public static void CastleUpgradedServerOp(ServerOperationItemModel sop)
    {
        CastleUpgradeDataModel cData = OpSerializer<CastleUpgradeDataModel>.Deserialize(sop.data);
        if (cData == null) return;
        if (cData.UnlockedCharacter == null) return;

        ModalUnlockedCharacters.Show( new List<int>() {cData.UnlockedCharacter.CharacterId}, null);
    }

    #endregion


    #region Character
    /// <summary>
    /// Payload carries the character GUID and the boost amount. NextAvailable priority matches the
    /// other quick character actions.
    /// </summary>
    public static void RequestBoostCharacter(Guid characterGuid, int amount)
    {
        BoostCharacterRequestModel data = new BoostCharacterRequestModel();
        data.BoostAmount = amount;
        data.CharacterGuid = characterGuid;
        
        ClientOperationItem op = new ClientOperationItem()
        {
            op = GameClientOps.characterBoost,
            priority = GameOpPriorities.NextAvailable, // Quick action
            data = SerializeOp(data)
        };

        GameOperationsManager.EnqueueClient(op);
    }

    /// <summary>
    /// The payload is the bare character GUID, serialized through SerializeOp with no wrapper
    /// model.
    /// </summary>
    public static void RequestTrainFighter(Guid characterGuid)
    {
        ClientOperationItem op = new ClientOperationItem()
        {
            op = GameClientOps.characterTrain,
            priority = GameOpPriorities.NextAvailable, // Quick action
            data = SerializeOp(characterGuid)
        };
        GameOperationsManager.EnqueueClient(op);
    }

    /// <summary>
    /// The paid currency cost is sent together with the GUID in
    /// FinishTrainingCharacterRequestModel.
    /// </summary>
    public static void RequestFinishTraining(Guid characterGuid, int paidCurrencyCost)
    {
        FinishTrainingCharacterRequestModel data = new FinishTrainingCharacterRequestModel();
        data.CharacterGuid = characterGuid;
        data.Cost = paidCurrencyCost;

        ClientOperationItem op = new ClientOperationItem()
        {
            op = GameClientOps.characterFinishTraining,
            priority = GameOpPriorities.NextAvailable, // Quick action
            data = SerializeOp(data)
        };
        GameOperationsManager.EnqueueClient(op);
    }

    /// <summary>
    /// Payload is the bare GUID. The server's answer comes back through CharacterUpgradedServerOp,
    /// which removes the consumed items.
    /// </summary>
    public static void RequestUpgradeCharacter(Guid characterGuid)
    {
        ClientOperationItem op = new ClientOperationItem()
        {
            op = GameClientOps.characterUpgrade,
            priority = GameOpPriorities.NextAvailable, // Quick action
            data = SerializeOp(characterGuid)
        };
        GameOperationsManager.EnqueueClient(op);
    }


	/// <summary>
	/// Purchases take a numeric character ID, not a GUID, because no owned character instance
	/// exists yet.
	/// </summary>
	public static void RequestPurchaseCharacter(int characterId)
	{
		ClientOperationItem op = new ClientOperationItem()
		{
			op = GameClientOps.characterPurchase,
			priority = GameOpPriorities.Medium,
			data = SerializeOp(characterId)
		};
		GameOperationsManager.EnqueueClient(op);
	}

    /// <summary>
    /// Same int payload shape as RequestPurchaseCharacter; only the op code differs.
    /// </summary>
    public static void RequestSpecialPurchaseCharacter(int characterId)
    {
        ClientOperationItem op = new ClientOperationItem()
        {
            op = GameClientOps.characterPurchaseSpecialCharacter,
            priority = GameOpPriorities.Medium,
            data = SerializeOp(characterId)
        };
        GameOperationsManager.EnqueueClient(op);
    }

    /// <summary>
    /// Same int payload shape as RequestPurchaseCharacter; only the op code differs.
    /// </summary>
    public static void RequestEarlyPurchaseCharacter(int characterId)
    {
        ClientOperationItem op = new ClientOperationItem()
        {
            op = GameClientOps.characterEarlyPurchase,
            priority = GameOpPriorities.Medium,
            data = SerializeOp(characterId)
        };
        GameOperationsManager.EnqueueClient(op);
    }
	

    /// <summary>
    /// Destruction is sent as a quick action with the bare GUID. The local character list is not
    /// touched here.
    /// </summary>
    public static void RequestDestroyCharacter(Guid characterGuid)
    {
        ClientOperationItem op = new ClientOperationItem()
        {
            op = GameClientOps.characterDestroy,
            priority = GameOpPriorities.NextAvailable, // Quick action
            data = SerializeOp(characterGuid)
        };
        GameOperationsManager.EnqueueClient(op);
    }

    /// <summary>
    /// The request carries no data. The server's answer arrives through CastleUpgradedServerOp.
    /// </summary>
    public static void RequestUpgradeCastle()
    {
        ClientOperationItem op = new ClientOperationItem()
        {
            op = GameClientOps.castleUpgrade,
            priority = GameOpPriorities.Medium
        };
        GameOperationsManager.EnqueueClient(op);
    }

    /// <summary>
    /// Requests the barracks data of the given account ID, serialized directly as an int.
    /// </summary>
    public static void RequestBarracksDataForAccount(int accountId)
    {
        ClientOperationItem op = new ClientOperationItem()
        {
            op = GameClientOps.accountBarracksDataForAccount,
            priority = GameOpPriorities.Medium,
            data = OpSerializer<int>.Serialize(accountId)
        };
        GameOperationsManager.EnqueueClient(op);
    }

    /// <summary>
    /// Selects an owned skin for one character. The model pairs the character GUID with the skin
    /// ID.
    /// </summary>
    public static void RequestSetActiveSkinPackage(Guid characterGuid, int skinId) 
    {
        SetActiveSkinRequestModel data = new SetActiveSkinRequestModel();
        data.CharacterGuid = characterGuid;
        data.SkinId = skinId;

        ClientOperationItem op = new ClientOperationItem()
        {
            op = GameClientOps.setActiveSkinPackage,
            priority = GameOpPriorities.Medium,
            data = OpSerializer<SetActiveSkinRequestModel>.Serialize(data)
        };
        GameOperationsManager.EnqueueClient(op);
    }

    /// <summary>
    /// Buys a skin for one character. It uses the same GUID and skin ID pairing as
    /// RequestSetActiveSkinPackage but a different op code.
    /// </summary>
    public static void RequestPurchaseSkinPackage(Guid characterGuid, int skinId)
    {
        PurchaseSkinRequestModel data = new PurchaseSkinRequestModel();
        data.CharacterGuid = characterGuid;
        data.SkinId = skinId;

        ClientOperationItem op = new ClientOperationItem()
        {
            op = GameClientOps.purchaseSkinPackage,
            priority = GameOpPriorities.Medium,
            data = OpSerializer<PurchaseSkinRequestModel>.Serialize(data)
        };
        GameOperationsManager.EnqueueClient(op);
    }

    /// <summary>
    /// The crate type enum is cast to its int value before serialization, so the server receives
    /// the numeric enum value.
    /// </summary>
    public static void RequestPurchaseCharacterCrate(CharacterCrateTypes type)
    {
        ClientOperationItem op = new ClientOperationItem()
        {
            op = GameClientOps.characterPurchaseCharacterCrate,
            priority = GameOpPriorities.Medium,
            data = OpSerializer<int>.Serialize((int)type)
        };
        GameOperationsManager.EnqueueClient(op);
    }

    #endregion
    
    #region BATTLE

    public static event Action OnPurchaseReviveAndContinueSuccess;
    public static event Action OnPurchaseReviveAndContinueFailed;

    /// <summary>
    /// Starts or resumes a battle from the server's BattleState. CurrentBattle is assigned before
    /// the null checks, so a payload that will not deserialize leaves CurrentBattle null and
    /// BattleManager.Init is not called.
    /// </summary>
    public static void StartBattleServerOp(ServerOperationItemModel sop)
    {
        // The wait screen is hidden first, so it closes even when the payload proves unusable.
        ModalWaitScreen.Hide();

        BattleSystem.CurrentBattle = OpSerializer<BattleState>.Deserialize(sop.data);
        if (BattleSystem.CurrentBattle == null) return;
        if (BattleSystem.CurrentBattle.BattleData == null) return;

        // Resets the partial class's flag for each new battle state received.
        IgnoreSendingBattleResults = false;

        bool isBotBattle = false;
        // Sandbox battles skip the whole player scan, so bot mode is not set there and isBotBattle
        // stays false.
        if (BattleSystem.CurrentBattle.BattleData.Players != null && BattleSystem.CurrentBattle.BattleData.BattleType != BattleTypes.Sandbox)
        {
            // First, we find out if there is a bot (if so, bot-mode enter)
            foreach (BattleAccountModel player in BattleSystem.CurrentBattle.BattleData.Players.Values)
            {
                // The local player is switched out of bot mode. Any other player with IsBot set
                // marks this as a bot battle for the analytics below.
                if (Account.AccountID == player.ID)
                {
                    BattleManager.SetBotModeForAccount(player.ID, false);
                    // BattleStarted is true when resuming a battle already in progress, so team
                    // selections are logged only once, on a fresh start.
                    if (!BattleSystem.CurrentBattle.BattleStarted)
                    {
                        foreach (BattleCharacterModel character in player.Team.Characters)
                        {
                            Analytics.LogEvent("Character", "Selected",
                                character.GetEvolutionData().Name, 0);
                        }
                    }
                }
                else if (player.IsBot)
                {
                    isBotBattle = true;
                }
            }
        }

        // Start analytics are also limited to fresh starts. Only Arena, which is split by bot or
        // player opponent, and Duel log an event.
        if (!BattleSystem.CurrentBattle.BattleStarted)
        {
            if (BattleSystem.CurrentBattle.BattleData.BattleType == BattleTypes.Arena)
            {
                if (isBotBattle)
                    Analytics.EGGLog("arena_bot_battle_start");
                else
                    Analytics.EGGLog("arena_player_battle_start");
            }
            else if (BattleSystem.CurrentBattle.BattleData.BattleType == BattleTypes.Duel)
            {
                Analytics.EGGLog("duel_battle_start");
            }
        }

        // Init runs last, after CurrentBattle and the bot-mode flags are in place.
        BattleManager.Init();
    }


    /// <summary>
    /// Routes one incoming battle event. Emotes and remote disconnect/reconnect notices are handled
    /// at once; every other event type goes to BattleManager.EnqueueBattleEvent.
    /// </summary>
    public static void ReceiveBattleEventServerOp(ServerOperationItemModel sop)
    {
        BattleEvent bEvent = OpSerializer<BattleEvent>.Deserialize(sop.data);

        switch (bEvent.EventType)
        {
            case BattleEventTypes.BattleEmoteDisplayed:
                ReceiveEmote(bEvent);
                break;
            case BattleEventTypes.RemoteDisconnected:
                BattleEvents.PlayerDisconnected(bEvent.SourceAccount);
                break;
            case BattleEventTypes.RemoteReconnected:
                BattleEvents.PlayerReconnected(bEvent.SourceAccount);
                break;
            default:
                BattleManager.EnqueueBattleEvent(bEvent);
                break;
        }
    }

    /// <summary>
    /// Applies a finished battle to the local account and opens the results screen for its type.
    /// Missing battle, results, battle data, player results or player data makes it log and return
    /// to the main menu, in which case BattleResultsReceived is not raised.
    /// </summary>
    public static void BattleResultsServerOp(ServerOperationItemModel sop)
    {
        // Every in-battle modal and the loading screen are closed before the payload is checked,
        // so the UI is cleared even on failure.
        ModalWaitScreen.Hide();
        BattleLoadingScreen.Hide(true);
        ModalEndTurn.Hide();
        ModalForfeitMatch.Hide();
        ModalReviveAndContinue.Hide();

        // The cached battle state is dropped up front, so a failure below still leaves no battle
        // to resume.
        Account.account.LastBattleState = null;

        BattleSystem.CurrentBattle = OpSerializer<BattleState>.Deserialize(sop.data);
        if (BattleSystem.CurrentBattle == null)
        {
            Debug.LogWarning("Unable to process battle results. CurrentBattle is null.");
            MainMenu.Show();
            return;
        }
        if (BattleSystem.CurrentBattle.BattleResults == null)
        {
            Debug.LogWarning("Unable to process battle results. BattleResults are null.");
            MainMenu.Show();
            return;
        }
        if (BattleSystem.CurrentBattle.BattleData == null)
        {
            Debug.LogWarning("Unable to process battle results. BattleData is null.");
            MainMenu.Show();
            return;
        }

        // Both lookups use the local account ID: one for this player's outcome and one for their
        // team as it entered the battle.
        BattleResultsAccountModel results = BattleSystem.CurrentBattle.BattleResults.GetAccountModel(Account.AccountID);
        BattleAccountModel playerData = BattleSystem.CurrentBattle.BattleData.GetAccountModel(Account.AccountID);
        if (results == null)
        {
            Debug.LogError("Unable to process battle results. Player Results are null.");
            MainMenu.Show();
            return;
        }
        if (playerData == null)
        {
            Debug.LogError("Unable to process battle results. Player Data is null.");
            MainMenu.Show();
            return;
        }

        // Boost bookkeeping is skipped for Sandbox and TournamentSoloPass and when the server
        // reports no consumed boosts.
        if (BattleSystem.CurrentBattle.BattleResults.BattleType != BattleTypes.Sandbox && BattleSystem.CurrentBattle.BattleResults.BattleType != BattleTypes.TournamentSoloPass && results.BoostsConsumed != null)
        {
            // Removes from the server's consumed list any boost already spent locally during the
            // battle, so it is not deducted twice. Example: local [5], server [5, 7] leaves [7],
            // so only boost 7 is consumed below.
            foreach (int boostId in BattleSystem.BoostsConsumedLocally)
            {
                Debug.LogFormat("Attempting to remove locally consumed boost [{0}]", boostId);
                if (results.BoostsConsumed.Contains(boostId))
                {
                    results.BoostsConsumed.Remove(boostId);
					Debug.LogFormat("Locally consumed boost removed!");

                }
            }

            // In an EliteTournament the boost comes out of the drafted boost list. Otherwise it is
            // consumed from the account only if the account still holds it.
            foreach (int boostId in results.BoostsConsumed)
            {
                Debug.LogFormat("Consuming used boost [{0}]", boostId);

                if (BattleSystem.CurrentBattle.BattleResults.BattleType == BattleTypes.EliteTournament)
                {
                    if (Account.account.EliteTournamentData.DraftedBattleBoosts.Contains(boostId))
                    {
                        Account.account.EliteTournamentData.DraftedBattleBoosts.Remove(boostId);
                    }
                }
                else if (Account.HasBattleBoost(boostId)) {
                    Account.ConsumeBattleBoost(boostId);
                }
            }
        }


        // This will kill the characters. For duel, kill team is only in the event of a true death (no alliance boost)
        if (BattleSystem.CurrentBattle.BattleResults.BattleType != BattleTypes.EliteTournament 
            && BattleSystem.CurrentBattle.BattleResults.BattleType != BattleTypes.TournamentSoloPass
            && BattleSystem.CurrentBattle.BattleResults.BattleType != BattleTypes.Sandbox)
        {
            // Team deaths apply to every type except EliteTournament, TournamentSoloPass and
            // Sandbox. The only exemption is a Duel where alliance boost 6 is active and the
            // opponent is a member of the player's own alliance.
            bool shouldKillTeam = true;
            if (BattleSystem.CurrentBattle.BattleResults.BattleType == BattleTypes.Duel && Account.Alliance != null && Account.Alliance.Members != null)
            {
                if (Account.HasActiveAllianceBoost(6))
                {
                    BattleAccountModel opponent = BattleSystem.CurrentBattle.BattleData.GetOpponentAccount();
                    if (opponent != null)
                    {
                        foreach (AllianceMemberData member in Account.Alliance.Members.Values)
                        {
                            // Null entries and the player's own membership are skipped, so only
                            // another member can match the opponent's ID.
                            if (member == null || member.AccountId == Account.AccountID)
                            {
                                continue;
                            }

                            if (opponent != null && member.AccountId == opponent.ID)
                            {
                                shouldKillTeam = false;
                                // Clearing Losses here both stops the kills below and leaves the
                                // results object with no recorded losses.
                                results.Losses.Clear();
                                break;
                            }
                        }
                    }
                }
            }

            if (shouldKillTeam)
            {
                // Only lost characters the account still owns are killed; unknown GUIDs are
                // ignored.
                foreach (Guid deadCharacterGuid in results.Losses)
                {
                    if (Account.HasCharacter(deadCharacterGuid))
                    {
                        Account.KillCharacter(deadCharacterGuid);
                    }
                }
            }
        }

        switch (BattleSystem.CurrentBattle.BattleResults.BattleType)
        {
            case BattleTypes.Arena:
                if (results.Victory)
                {
                    // The daily quest counter rises by one per Arena win but never above 12.
                    // Example: 11 becomes 12, and 12 stays 12.
                    if (Account.account.DailyQuestCounter < 12)
                    {
                        Account.account.DailyQuestCounter++;
                    }
                    Analytics.LogEvent("Arena", "Won");
                }
                else
                {
                    Analytics.LogEvent("Arena", "Lost");
                }

                // Picks the arena end event by checking whether the opponent account is a bot.
                if (BattleSystem.CurrentBattle.BattleData.GetOpponentAccount().IsBot)
                {
                    Analytics.EGGLog("arena_bot_battle_end");
                }
                else
                {
                    Analytics.EGGLog("arena_player_battle_end");

                }

                BattleResults_Arena.Show();
                break;
            case BattleTypes.Duel:
                // The Duel "Played" analytics event is logged only on a win, while duel_battle_end
                // is logged for every duel result.
                if (results.Victory)
                {
                    Analytics.LogEvent("Duel", "Played");
                }

                Analytics.EGGLog("duel_battle_end");

                BattleResults_Duel.Show();
                break;
            case BattleTypes.Campaign:
                // level_play and level_exit are logged for every campaign result. The
                // mission-specific logic runs only when the mission ID exists in
                // GameMetadata.Missions.
                Analytics.EGGLog("level_play", 0, BattleSystem.CurrentBattle.BattleData, 0);
                if (GameMetadata.Missions.ContainsKey(BattleSystem.CurrentBattle.BattleResults.MissionID))
                {
                    Mission mission = GameMetadata.Missions[BattleSystem.CurrentBattle.BattleResults.MissionID];

                    bool firstTimeCompletingMission = true;

                    if (results.Victory)
                    {
                        Analytics.EGGLog("level_finish", 0, BattleSystem.CurrentBattle.BattleData, 0);

                        // A mission counts as completed for the first time if its ID is not yet in
                        // CampaignMissions. A loss skips this check and all progress updates.
                        for (int i = 0; i < Account.account.CampaignMissions.Count; i++)
                        {
                            if (Account.account.CampaignMissions[i] == mission.ID)
                            {
                                firstTimeCompletingMission = false;
                                break;
                            }
                        }

                        if (firstTimeCompletingMission)
                        {
                            // Battle flags are granted only on a first completion at difficulty 3
                            // while the mission's current difficulty is below 3, and only for the
                            // six mission IDs listed; any other ID adds no flag.
                            if (BattleSystem.CurrentBattle.BattleResults.Difficulty == 3 && 
                                mission.CurrentDifficulty() < 3)
                            {
                                switch (mission.ID)
                                {
                                    case 009:
                                        Account.AddBattleFlag(22);
                                        break;
                                    case 018:
                                        Account.AddBattleFlag(23);
                                        break;
                                    case 055:
                                        Account.AddBattleFlag(27);
                                        break;
                                    case 043:
                                        Account.AddBattleFlag(29);
                                        break;
                                    case 034:
                                        Account.AddBattleFlag(31);
                                        break;
                                    case 052:
                                        Account.AddBattleFlag(32);
                                        break;
                                }
                            }
                            // The completion event uses the battle data's difficulty. Its value is
                            // 1 when the mission's current difficulty is lower than the difficulty
                            // just played, otherwise 0.
                            switch (BattleSystem.CurrentBattle.BattleData.Difficulty)
                            {
                                case 1:
                                    Analytics.LogEvent("Mission - Normal", "Completed", mission.Name, (mission.CurrentDifficulty() < BattleSystem.CurrentBattle.BattleData.Difficulty) ? 1 : 0);
                                    break;
                                case 2:
                                    Analytics.LogEvent("Mission - Heroic", "Completed", mission.Name, (mission.CurrentDifficulty() < BattleSystem.CurrentBattle.BattleData.Difficulty) ? 1 : 0);
                                    break;
                                case 3:
                                    Analytics.LogEvent("Mission - Champion", "Completed", mission.Name, (mission.CurrentDifficulty() < BattleSystem.CurrentBattle.BattleData.Difficulty) ? 1 : 0);
                                    break;
                            }

                            // The mission is recorded as completed before the progression branch,
                            // so the clear on 052 below also removes this entry.
                            Account.account.CampaignMissions.Add(mission.ID);
                            Debug.LogFormat("Adding new completed mission [{0}] to CampaignMissions", mission.ID);
                            // Completing mission 052 raises CampaignDifficulty by one, up to 3,
                            // empties the completed list and resets the current mission and zone
                            // to 1. At difficulty 3 nothing is reset and the list keeps its
                            // entries.
                            if (mission.ID == 052)
                            {
                                if (Account.account.CampaignDifficulty < 3)
                                {
                                    Account.account.CampaignDifficulty++;
                                    Account.account.CampaignMissions.Clear();

                                    Account.CurrentMission = 1;
                                    Account.CurrentZone = 1;
                                }
                            }
                            else
                            {
                                // Each unlocked mission found in metadata overwrites
                                // CurrentMission and CurrentZone, so the last valid ID in
                                // UnlockedMissionIDs wins. Example: unlocks [10, 11] that both
                                // exist leave CurrentMission at 11 with mission 11's zone.
                                foreach (int nextMissionId in mission.UnlockedMissionIDs)
                                {
                                    if (GameMetadata.Missions.ContainsKey(nextMissionId))
                                    {
                                        Mission nextMission = GameMetadata.Missions[nextMissionId];
                                        Account.CurrentMission = nextMissionId;
                                        Account.CurrentZone = nextMission.ZoneID;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        Analytics.EGGLog("level_death", 0, BattleSystem.CurrentBattle.BattleData, 0);
                    }

                    // The "Played" event is logged for wins and losses alike, once per result,
                    // keyed by the battle data's difficulty.
                    switch (BattleSystem.CurrentBattle.BattleData.Difficulty)
                    {
                        case 1:
                            Analytics.LogEvent("Mission - Normal", "Played", mission.Name, 0);
                            break;
                        case 2:
                            Analytics.LogEvent("Mission - Heroic", "Played", mission.Name, 0);
                            break;
                        case 3:
                            Analytics.LogEvent("Mission - Champion", "Played", mission.Name, 0);
                            break;
                    }
                }

                Analytics.EGGLog("level_exit", 0, BattleSystem.CurrentBattle.BattleData, 0);
                // A winning campaign result with a positive mission ID is saved to PlayerPrefs
                // under the key lmc.
                if (BattleSystem.CurrentBattle.BattleResults.MissionID > 0 && results.Victory) {
                    PlayerPrefs.SetInt("lmc", BattleSystem.CurrentBattle.BattleResults.MissionID);
                }
                BattleResults_Campaign.Show();
                break;
            case BattleTypes.WorldEvent:
                // Records the completion time from server time rather than the device clock.
                Account.account.LastWorldEventCompletion = ServerTime.Now;
                BattleResults_WorldEvent.Show();
                break;
            case BattleTypes.EliteTournament:
                // In an EliteTournament, each lost battle character is matched to the player's
                // team by BattleCharacterGuid. Its CharacterID is then removed from the equipped
                // draft characters, instead of killing an account character.
                foreach (Guid deadCharacterGuid in results.Losses)
                {
                    foreach (BattleCharacterModel character in playerData.Team.Characters)
                    {
                        if (character.BattleCharacterGuid == deadCharacterGuid)
                        {
                            if (Account.EquippedDraftCharacters.ContainsKey(character.CharacterID))
                            {
                                Account.EquippedDraftCharacters.Remove(character.CharacterID);
                            }
                        }
                    }
                }
                BattleResults_EliteTournament.Show();
                break;
            case BattleTypes.Sandbox:
                BattleResults_Sandbox.Show();
                break;
            case BattleTypes.BossEncounter:
                BattleResults_BossEncounter.Show();
                break;
            case BattleTypes.HordeEncounter:
                BattleResults_HordeEncounter.Show();
                break;
            // TournamentSoloPass shows no results screen, but BattleResultsReceived is still
            // raised below.
            case BattleTypes.TournamentSoloPass:
                // For now just abort.
                break;
        }

        // Reached only after every null check passed, whatever the battle type.
        BattleEvents.BattleResultsReceived();
    }

    /// <summary>
    /// Marks that all clients have loaded their battle assets. With no BattleManager instance, the
    /// update waits in AlertManager, which runs AllAssetsLoadedAndManagerAvailable once
    /// IsBattleManagerAvailable passes.
    /// </summary>
    public static void AllBattleAssetsLoaded(ServerOperationItemModel sop)
    {
        // If battle manager is not available, queue AlertManager event (this is important for the dueling and alt-tabbing during duel cases)
        if (BattleManager.Instance == null)
        {
            AlertManager.RegisterConditionalEvent(IsBattleManagerAvailable, AllAssetsLoadedAndManagerAvailable);
            return;
        }

        BattleManager.Instance.AllClientsReady = true;
    }

    /// <summary>
    /// Opens the duel menu with the accepted request, then closes the wait screen, the request
    /// modal and the multiplayer queue. A payload that will not deserialize only logs an error and
    /// leaves those screens open.
    /// </summary>
    public static void DuelRequestAccepted(ServerOperationItemModel sop)
    {
        DuelRequestModel duelRequestDetails = OpSerializer<DuelRequestModel>.Deserialize(sop.data);
        if (duelRequestDetails == null)
        {
            Debug.LogError("GameOperations_BattleSystem.DuelRequestAccepted: DuelRequestModel is null.");
            return;
        }

        DuelMenu.Show(duelRequestDetails);

        ModalWaitScreen.Hide();
        ModalDuelRequest.Hide();
        MultiplayerQueue.Hide();
    }

    public static void DuelRequestRejected(ServerOperationItemModel sop)
    {
        DuelRequestModel duelRequestDetails = OpSerializer<DuelRequestModel>.Deserialize(sop.data);
        // Each known rejection status maps to its own pair of localized strings for the alert. Any
        // other status only logs an error.
        switch (duelRequestDetails.DuelStatus)
        {
            case DuelStates.SenderNotAvailable:
                ModalAlert.ShowAlert(Localization.GetString(3319), Localization.GetString(3320));
                break;
            case DuelStates.TargetAccountNotAvailable:
                ModalAlert.ShowAlert(Localization.GetString(3321), Localization.GetString(3322));
                break;
            case DuelStates.AlreadyPending:
                ModalAlert.ShowAlert(Localization.GetString(3323), Localization.GetString(3324));
                break;
            default:
                Debug.LogError("DuelReuestedRejected called from Server for Duel in state:" + duelRequestDetails.DuelStatus.ToString());
                break;
        }

        // The waiting UI is closed whatever the rejection status was.
        ModalWaitScreen.Hide();
        ModalDuelRequest.Hide();
        MultiplayerQueue.Hide();
    }

    /// <summary>
    /// Shows an incoming duel request. A null payload is logged and nothing is shown.
    /// </summary>
    public static void DuelRequested(ServerOperationItemModel sop)
    {
        DuelRequestModel data = OpSerializer<DuelRequestModel>.Deserialize(sop.data);
        if (data == null)
        {
            Debug.LogError("GameOperations_BattleSystem.DuelRequested: Data is null.");
            return;
        }

        ModalDuelRequest.Show(data);
    }

    /// <summary>
    /// Closes duel waiting UI, reloads the previous menu if the duel menu is open, and then shows a
    /// localized alert whose dismissal runs OnCancelDuelNotified.
    /// </summary>
    public static void DuelCanceled(ServerOperationItemModel sop)
    {
        ModalWaitScreen.Hide();
        ModalDuelRequest.Hide();
        MultiplayerQueue.Hide();


        if (DuelMenu.ActiveInstance != null) // if this call is for the duel person, then we reload the menu
        {
            Account.LoadLastMenu();
        }

        ModalAlert.ShowAlert(Localization.GetString(3325), Localization.GetString(3326), OnCancelDuelNotified);
    }

    /// <summary>
    /// The payload is a string array. Its first two entries are passed as the alert's two text
    /// arguments, and dismissal runs OnBattleCanceled.
    /// </summary>
    public static void BattleCanceled(ServerOperationItemModel sop)
    {
        string[] data = OpSerializer<string[]>.Deserialize(sop.data);
        ModalAlert.ShowAlert(data[0], data[1], OnBattleCanceled);
    }

    /// <summary>
    /// All result handling is delegated to BattleResultsServerOp, so a battle-ended message follows
    /// the same path as normal results.
    /// </summary>
    public static void ReceiveBattleEndedServerOp(ServerOperationItemModel sop)
    {
        // If the client loses the battle connection, then the state is cached. NULL state means they were not mid-battle.
        if (BattleSystem.CurrentBattle == null) 
        {
            BattleSystem.CurrentBattle = Account.account.LastBattleState;
        }
        BattleResultsServerOp(sop);
    }

    public static void TerminateBattleOps(ServerOperationItemModel sop)
    {
        // Clearing the last battle as it was not terminated properly which would cause a multiplayer battle to reload after the client closes
        Account.account.LastBattleState = null;
    }

    /// <summary>
    /// Remote damage updates are collected in the shared applyRemoteDamageData list, which is
    /// created on first use. Each one is either applied now or deferred until CanApplyRemoteDamage
    /// passes.
    /// </summary>
    public static void NotifyCharactersDamagedServerOp(ServerOperationItemModel sop) 
    {
        PersistedCharacterHealthModification healthMod = OpSerializer<PersistedCharacterHealthModification>.Deserialize(sop.data);
        if (applyRemoteDamageData == null) 
        {
            applyRemoteDamageData = new List<PersistedCharacterHealthModification>();
        }
        // Appended before the readiness check, so an update arriving while an earlier one is still
        // deferred is kept with it in the same list.
        applyRemoteDamageData.Add(healthMod);
        if (!CanApplyRemoteDamage())
        {
            AlertManager.RegisterConditionalEvent(CanApplyRemoteDamage, ApplyRemoteDamage);
        }
        else 
        {
            // When damage can be applied right away, ApplyRemoteDamage is called directly with a
            // null argument.
            ApplyRemoteDamage(null);
        }
    }


    #endregion
}
