using System;
using System.Collections.Generic;
using TorlaNex.MightAndMayhem.Client.Data;
using TorlaNex.MightAndMayhem.Client.Models;
using TorlaNex.MightAndMayhem.Client.Models.BattleSystem;
using TorlaNex.Social.Models;
using UnityEngine;

public static partial class GameOperations {

	#region Validation

	/// <summary>
	/// Versions reported by the server's game validation reply.
	/// </summary>
	public static int ExpectedClientVersion;
	public static int ExpectedMetadataVersion;
	public static byte[] ExpectedMetadataHash;

	#endregion

	#region Events

	// Currencies and trophies: the new value from the server.
	public static event Action<int> OnGemsModified;
	public static event Action<int> OnGoldModified;
	public static event Action<int> OnOrbsModified;
	public static event Action<int> OnDustModified;
	public static event Action<int> OnTrophiesModified;

	public static event Action<LeaderboardDataModel> OnLeaderboardDataReceived;
	public static event Action<LeaderboardDataModel> OnAllianceLeaderboardReceived;

	// Daily quests: the quest ID.
	public static event Action<int> OnDailyQuestProgressModified;
	public static event Action<int> OnDailyQuestCompleted;
	public static event Action<int> OnDailyQuestRewardReceived;
	public static event Action OnDailyQuestsReceived;
	public static event Action OnDailyRewardOptionsReceived;

	public static event Action<GameMessage> OnAnnouncementReceived;
	public static event Action<GameMessage> OnSystemMessageReceived;
	public static event Action<List<GameMessage>> OnSystemMailboxReceived;
	public static event Action<Guid> OnSystemMessageOpened;

	public static event Action OnEmailVerified;
	public static event Action OnChangeEmailSuccess;
	public static event Action OnForcedDisconnect;
	public static event Action OnConnectToFacebookSuccess;
	public static event Action<string> OnSetDisplayNameCompleted;

	public static event Action OnAllianceRewardAvailable;
	public static event Action<AllianceRewardDataModel> OnAllianceRewardReceived;
	public static event Action OnAllianceMembershipRequestSent;
	public static event Action OnAllianceMembershipRequestCanceled;

	#endregion

	public static byte[] SerializeOp<T>(T data) {
		return OpSerializer<T>.Serialize(data);
	}

	#region Boot

	public static void RequestGameMetadata() {
		var o = new ClientOperationItem {
			op = GameClientOps.RequestGameMetadata,
			priority = GameOpPriorities.realtime
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestAccountData() {
		var o = new ClientOperationItem {
			op = GameClientOps.RequestAccountData,
			priority = GameOpPriorities.realtime
		};
		GameOperationsManager.EnqueueClient(o);
	}

	/// <summary>
	/// The account is requested only after the metadata is loaded, because loading the account
	/// reads the metadata tables.
	/// </summary>
	public static void GameMetadataServerOp(ServerOperationItemModel sop) {
		GameMetadata.Load(OpSerializer<GameMetadataModel>.Deserialize(sop.data));
		Debug.Log("Game metadata loaded. Requesting account data.");
		RequestAccountData();
	}

	public static void AccountDataServerOp(ServerOperationItemModel sop) {
		Account.LoadAccountData(OpSerializer<FullAccountData>.Deserialize(sop.data));
		Debug.Log("Account data loaded. Showing main menu.");
		MainMenu.Show();
	}

	public static void ForcedDisconnectServerOp(ServerOperationItemModel sop) {
		if (OnForcedDisconnect != null) {
			OnForcedDisconnect();
		}
	}

	#endregion

	#region Account Server Ops

	public static void EmailVerifiedServerOp(ServerOperationItemModel sop) {
		if (OnEmailVerified != null) {
			OnEmailVerified();
		}
	}

	public static void EmailChangedServerOp(ServerOperationItemModel sop) {
		if (OnChangeEmailSuccess != null) {
			OnChangeEmailSuccess();
		}
	}

	public static void FacebookConnectedServerOp(ServerOperationItemModel sop) {
		if (OnConnectToFacebookSuccess != null) {
			OnConnectToFacebookSuccess();
		}
	}

	public static void DisplayNameSetServerOp(ServerOperationItemModel sop) {
		var displayName = OpSerializer<string>.Deserialize(sop.data);
		if (OnSetDisplayNameCompleted != null) {
			OnSetDisplayNameCompleted(displayName);
		}
	}

	public static void GemsModifiedServerOp(ServerOperationItemModel sop) {
		var value = OpSerializer<int>.Deserialize(sop.data);
		if (OnGemsModified != null) {
			OnGemsModified(value);
		}
	}

	public static void GoldModifiedServerOp(ServerOperationItemModel sop) {
		var value = OpSerializer<int>.Deserialize(sop.data);
		if (OnGoldModified != null) {
			OnGoldModified(value);
		}
	}

	public static void OrbsModifiedServerOp(ServerOperationItemModel sop) {
		var value = OpSerializer<int>.Deserialize(sop.data);
		if (OnOrbsModified != null) {
			OnOrbsModified(value);
		}
	}

	public static void DustModifiedServerOp(ServerOperationItemModel sop) {
		var value = OpSerializer<int>.Deserialize(sop.data);
		if (OnDustModified != null) {
			OnDustModified(value);
		}
	}

	public static void TrophiesModifiedServerOp(ServerOperationItemModel sop) {
		var value = OpSerializer<int>.Deserialize(sop.data);
		if (OnTrophiesModified != null) {
			OnTrophiesModified(value);
		}
	}

	public static void LeaderboardDataServerOp(ServerOperationItemModel sop) {
		var model = OpSerializer<LeaderboardDataModel>.Deserialize(sop.data);
		if (OnLeaderboardDataReceived != null) {
			OnLeaderboardDataReceived(model);
		}
	}

	public static void AllianceLeaderboardServerOp(ServerOperationItemModel sop) {
		var model = OpSerializer<LeaderboardDataModel>.Deserialize(sop.data);
		if (OnAllianceLeaderboardReceived != null) {
			OnAllianceLeaderboardReceived(model);
		}
	}

	/// <summary>
	/// Carries the quest's new state; it replaces the account's entry of the same ID, or is added
	/// when the account has none, before the listeners run, so they read the new progress.
	/// </summary>
	public static void DailyQuestProgressModifiedServerOp(ServerOperationItemModel sop) {
		var quest = OpSerializer<DailyQuestData>.Deserialize(sop.data);
		if (quest == null) {
			return;
		}
		int index = Account.account.DailyQuests.FindIndex(q => q.ID == quest.ID);
		if (index < 0) {
			Account.account.DailyQuests.Add(quest);
		}
		else {
			Account.account.DailyQuests[index] = quest;
		}
		if (OnDailyQuestProgressModified != null) {
			OnDailyQuestProgressModified(quest.ID);
		}
	}

	public static void DailyQuestCompletedServerOp(ServerOperationItemModel sop) {
		var id = OpSerializer<int>.Deserialize(sop.data);
		if (OnDailyQuestCompleted != null) {
			OnDailyQuestCompleted(id);
		}
	}

	public static void DailyQuestRewardReceivedServerOp(ServerOperationItemModel sop) {
		var id = OpSerializer<int>.Deserialize(sop.data);
		if (OnDailyQuestRewardReceived != null) {
			OnDailyQuestRewardReceived(id);
		}
	}

	/// <summary>
	/// The account's quest list is replaced by the one received.
	/// </summary>
	public static void DailyQuestsReceivedServerOp(ServerOperationItemModel sop) {
		var quests = OpSerializer<List<DailyQuestData>>.Deserialize(sop.data);
		if (quests != null) {
			Account.account.DailyQuests = quests;
		}
		if (OnDailyQuestsReceived != null) {
			OnDailyQuestsReceived();
		}
	}

	/// <summary>
	/// The account's daily reward options are replaced by the ones received.
	/// </summary>
	public static void DailyRewardOptionsReceivedServerOp(ServerOperationItemModel sop) {
		var options = OpSerializer<List<int>>.Deserialize(sop.data);
		if (options != null) {
			Account.account.DailyRewardOptions = options;
		}
		if (OnDailyRewardOptionsReceived != null) {
			OnDailyRewardOptionsReceived();
		}
	}

	public static void AnnouncementServerOp(ServerOperationItemModel sop) {
		var message = OpSerializer<GameMessage>.Deserialize(sop.data);
		if (OnAnnouncementReceived != null) {
			OnAnnouncementReceived(message);
		}
	}

	public static void SystemMessageServerOp(ServerOperationItemModel sop) {
		var message = OpSerializer<GameMessage>.Deserialize(sop.data);
		if (OnSystemMessageReceived != null) {
			OnSystemMessageReceived(message);
		}
	}

	public static void SystemMailboxServerOp(ServerOperationItemModel sop) {
		var messages = OpSerializer<List<GameMessage>>.Deserialize(sop.data);
		if (OnSystemMailboxReceived != null) {
			OnSystemMailboxReceived(messages);
		}
	}

	public static void SystemMessageOpenedServerOp(ServerOperationItemModel sop) {
		var messageGuid = OpSerializer<Guid>.Deserialize(sop.data);
		if (OnSystemMessageOpened != null) {
			OnSystemMessageOpened(messageGuid);
		}
	}

	/// <summary>
	/// The answer to RequestAllianceData: the player's alliance.
	/// </summary>
	public static void AllianceDataServerOp(ServerOperationItemModel sop) {
		Account.Alliance = OpSerializer<AllianceData>.Deserialize(sop.data);
	}

	#endregion

	#region Items

	public static void RequestUpgradeItem(Guid itemGuid) {
		var o = new ClientOperationItem {
			op = GameClientOps.itemUpgrade,
			priority = GameOpPriorities.NextAvailable, // Quick action
			data = SerializeOp(itemGuid)
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestSellItem(Guid itemGuid) {
		var o = new ClientOperationItem {
			op = GameClientOps.itemSell,
			priority = GameOpPriorities.NextAvailable, // Quick action
			data = SerializeOp(itemGuid)
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestMassSellItems(List<Guid> itemGuids) {
		var o = new ClientOperationItem {
			op = GameClientOps.itemMassSell,
			priority = GameOpPriorities.NextAvailable, // Quick action
			data = SerializeOp(itemGuids)
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestEquipItem(Guid itemGuid, Guid characterGuid, int itemSlot) {
		var model = new EquipItemRequestModel {
			ItemGuid = itemGuid,
			CharacterGuid = characterGuid,
			ItemSlot = itemSlot
		};
		var o = new ClientOperationItem {
			op = GameClientOps.itemEquip,
			priority = GameOpPriorities.NextAvailable, // Quick action
			data = SerializeOp(model)
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestUnequipItem(Guid characterGuid, int itemSlot) {
		var model = new UnequipItemRequestModel {
			CharacterGuid = characterGuid,
			ItemSlot = itemSlot
		};
		var o = new ClientOperationItem {
			op = GameClientOps.itemUnequip,
			priority = GameOpPriorities.NextAvailable, // Quick action
			data = SerializeOp(model)
		};
		GameOperationsManager.EnqueueClient(o);
	}

	/// <summary>
	/// The crate type is sent as its underlying int value, like the character crates.
	/// </summary>
	public static void RequestPurchaseItemCrate(ItemCrateTypes type) {
		var o = new ClientOperationItem {
			op = GameClientOps.itemPurchaseItemCrate,
			priority = GameOpPriorities.Medium,
			data = OpSerializer<int>.Serialize((int)type)
		};
		GameOperationsManager.EnqueueClient(o);
	}

	#endregion

	#region Campaign

	/// <summary>
	/// Starting a battle is realtime, like the raid encounter battle.
	/// </summary>
	public static void RequestStartMission(int missionId, int difficulty, int boostId, List<Guid> team) {
		var battleRequest = new StartBattleRequestModel {
			MissionId = missionId,
			Difficulty = difficulty,
			BattleBoostID = boostId,
			Team = team
		};
		var o = new ClientOperationItem {
			op = GameClientOps.StartMission,
			priority = GameOpPriorities.realtime,
			data = SerializeOp(battleRequest)
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestOpenMapChest(bool isLocked) {
		var o = new ClientOperationItem {
			op = GameClientOps.OpenMapChest,
			priority = GameOpPriorities.Medium,
			data = SerializeOp(isLocked)
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestOpenCampaignChest(int missionId) {
		var o = new ClientOperationItem {
			op = GameClientOps.OpenCampaignChest,
			priority = GameOpPriorities.Medium,
			data = SerializeOp(missionId)
		};
		GameOperationsManager.EnqueueClient(o);
	}

	#endregion

	#region Daily Quests and Rewards

	public static void RequestDailyQuestReward(int id) {
		var o = new ClientOperationItem {
			op = GameClientOps.DailyQuestReward,
			priority = GameOpPriorities.Medium,
			data = SerializeOp(id)
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestStartDailyQuest(int id) {
		var o = new ClientOperationItem {
			op = GameClientOps.StartDailyQuest,
			priority = GameOpPriorities.Medium,
			data = SerializeOp(id)
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestCycleDailyQuest(int id) {
		var o = new ClientOperationItem {
			op = GameClientOps.CycleDailyQuest,
			priority = GameOpPriorities.Medium,
			data = SerializeOp(id)
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestUnlockDailyQuestSlot() {
		var o = new ClientOperationItem {
			op = GameClientOps.UnlockDailyQuestSlot,
			priority = GameOpPriorities.Medium
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestDailyReward(int rewardIndex) {
		var o = new ClientOperationItem {
			op = GameClientOps.DailyReward,
			priority = GameOpPriorities.Medium,
			data = SerializeOp(rewardIndex)
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestDailyRewardReroll() {
		var o = new ClientOperationItem {
			op = GameClientOps.DailyRewardReroll,
			priority = GameOpPriorities.Medium
		};
		GameOperationsManager.EnqueueClient(o);
	}

	#endregion

	#region Arena and Leaderboards

	public static void ClaimArenaTournamentReward(int rank) {
		var o = new ClientOperationItem {
			op = GameClientOps.ClaimArenaTournamentReward,
			priority = GameOpPriorities.Medium,
			data = SerializeOp(rank)
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void ClaimArenaTournamentSeasonReward() {
		var o = new ClientOperationItem {
			op = GameClientOps.ClaimArenaTournamentSeasonReward,
			priority = GameOpPriorities.Medium
		};
		GameOperationsManager.EnqueueClient(o);
	}

	/// <summary>
	/// Leaderboards are slow priority, like the alliance leaderboard.
	/// </summary>
	public static void RequestLeaderboardData(LeaderboardTypes type) {
		var o = new ClientOperationItem {
			op = GameClientOps.LeaderboardData,
			priority = GameOpPriorities.slow,
			data = OpSerializer<LeaderboardTypes>.Serialize(type)
		};
		GameOperationsManager.EnqueueClient(o);
	}

	#endregion

	#region Battle

	/// <summary>
	/// Cleared at each battle start (StartBattleServerOp).
	/// </summary>
	public static bool IgnoreSendingBattleResults;

	/// <summary>
	/// Health modifications waiting for a loaded battle (see NotifyCharactersDamagedServerOp).
	/// </summary>
	public static List<PersistedCharacterHealthModification> applyRemoteDamageData;

	/// <summary>
	/// Remote damage needs a loaded battle to apply to.
	/// </summary>
	public static bool CanApplyRemoteDamage() {
		return BattleManager.Instance != null && BattleSystem.CurrentBattle != null;
	}

	/// <summary>
	/// Applies every queued health modification to the battle and clears the queue. Runs once
	/// CanApplyRemoteDamage holds: straight from the damage op or later from AlertManager; a call
	/// with an empty queue does nothing.
	/// </summary>
	public static void ApplyRemoteDamage(object arg) {
		if (applyRemoteDamageData == null || applyRemoteDamageData.Count == 0) {
			return;
		}
		foreach (var healthMod in applyRemoteDamageData) {
			BattleManager.Instance.ApplyHealthModification(healthMod);
		}
		applyRemoteDamageData.Clear();
	}

	/// <summary>
	/// Emotes skip the battle event queue and go straight to the battle screens.
	/// </summary>
	public static void ReceiveEmote(BattleEvent bEvent) {
		BattleEvents.EmoteReceived(bEvent);
	}

	/// <summary>
	/// Runs when the battle-canceled alert is dismissed: the battle is dropped and the player
	/// returns to the menu they came from.
	/// </summary>
	public static void OnBattleCanceled() {
		BattleManager.Unload();
		BattleSystem.CurrentBattle = null;
		Account.LoadLastMenu();
	}

	/// <summary>
	/// Runs when the duel-canceled alert is dismissed. Like DuelCanceled, only a player still on
	/// the duel menu goes back to the last menu.
	/// </summary>
	public static void OnCancelDuelNotified() {
		if (DuelMenu.ActiveInstance != null) {
			Account.LoadLastMenu();
		}
	}

	public static bool IsBattleManagerAvailable() {
		return BattleManager.Instance != null;
	}

	/// <summary>
	/// The delayed half of AllBattleAssetsLoaded, run once a battle manager exists.
	/// </summary>
	public static void AllAssetsLoadedAndManagerAvailable(object arg) {
		BattleManager.Instance.AllClientsReady = true;
	}

	#endregion
}
