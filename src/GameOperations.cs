/*
 * Handles the alliance and account parts of the client's operation layer. Each request method
 * builds a ClientOperationItem from an op code, an optional payload serialized with OpSerializer,
 * and a priority, then passes it to GameOperationsManager.EnqueueClient; none of them waits for a
 * reply. The ServerOp handlers deserialize sop.data and update shared static state on Account,
 * AuthManager and the expected-version fields. They then raise the matching static events and move
 * the Game state machine. Startup runs RequestGameValidation; GameValidationServerOp then shows an
 * outdated-app or maintenance screen, or starts authentication. A valid session leads to
 * GameMetadataLoad, and failures lead to the login screen, device registration or FatalException.
 */
using TorlaNex.Authentication.Client.Models;
using TorlaNex.MightAndMayhem.Client;
using TorlaNex.MightAndMayhem.Client.Data;
using TorlaNex.MightAndMayhem.Client.Models;
using TorlaNex.MightAndMayhem.Client.Models.BattleSystem;
using TorlaNex.AppUtilities;
using TorlaNex.Social.Models;
using UnityEngine;
using System;
using System.Collections.Generic;
using Norvelia.Unity.Utilities.DeviceInfo;
using Facebook.Unity;


public static partial class GameOperations {

	/// <summary>
	/// The payload is ignored. Each call appends one blank AllianceRewardDataModel to the current
	/// account's list in UnclaimedRewards, so the list works as a count of pending rewards. The
	/// dictionary and the list are created on first use, and the whole op is dropped when the
	/// player has no alliance.
	/// </summary>
	public static void AllianceRewardAvailableServerOp(ServerOperationItemModel sop) {
		if (Account.Alliance == null) {
			return;
		}	

		if (Account.Alliance.UnclaimedRewards == null) {
			Account.Alliance.UnclaimedRewards = new Dictionary<int, List<AllianceRewardDataModel>>();
		}

		// The account's entry may be missing or may hold a null list; both cases end with an empty
		// list, so the Add below cannot hit a null list.
		if (!Account.Alliance.UnclaimedRewards.ContainsKey(Account.AccountID)) {
			Account.Alliance.UnclaimedRewards.Add(Account.AccountID, new List<AllianceRewardDataModel>());
		}
		else if (Account.Alliance.UnclaimedRewards[Account.AccountID] == null) {
			Account.Alliance.UnclaimedRewards[Account.AccountID] = new List<AllianceRewardDataModel>();
		}

		// The placeholder carries no reward data; only its presence counts, and
		// AllianceRewardReceivedServerOp removes one per received reward.
		Account.Alliance.UnclaimedRewards[Account.AccountID].Add(new AllianceRewardDataModel());

		if (OnAllianceRewardAvailable != null) {
			OnAllianceRewardAvailable();
		}
	}

	/// <summary>
	/// Deserializes the reward, folds any separate crate counts into its Chest, and passes the
	/// reward to listeners. It then drops one pending placeholder, so one available op and one
	/// received op cancel out.
	/// </summary>
	public static void AllianceRewardReceivedServerOp(ServerOperationItemModel sop) {
		if (Account.Alliance == null) {
			return;
		}

		var reward = OpSerializer<AllianceRewardDataModel>.Deserialize(sop.data);

		// The code expects Chest to be set whenever Crates is. Example: Chest.CharacterCrates 1
		// plus Crates.StandardCharacterCrates 2 gives 3. Crates is then nulled, so listeners see
		// only the chest totals and cannot count crates twice.
		if (reward.Crates != null) {
			reward.Chest.CharacterCrates += reward.Crates.StandardCharacterCrates;
			reward.Chest.PremiumCharacterCrates += reward.Crates.PremiumCharacterCrates;
			reward.Chest.ItemCrates += reward.Crates.StandardItemCrates;
			reward.Chest.PremiumItemCrates += reward.Crates.PremiumItemCrates;
			reward.Crates = null;
			// A chest with no type is marked as Crates so it is shown as a crate reward; a chest
			// that already has a type keeps it.
			if (reward.Chest.ChestType == ChestTypes.None) {
				reward.Chest.ChestType = ChestTypes.Crates;
			}
		}

		if (OnAllianceRewardReceived != null) {
			OnAllianceRewardReceived(reward);
		}

		// This runs after the event, so listeners still see the pending count that includes this
		// reward. The guards leave a missing or empty list untouched instead of throwing.
		if (Account.Alliance.UnclaimedRewards != null &&
			Account.Alliance.UnclaimedRewards.ContainsKey(Account.AccountID) &&
			Account.Alliance.UnclaimedRewards[Account.AccountID] != null && 
			Account.Alliance.UnclaimedRewards[Account.AccountID].Count > 0) {
			Account.Alliance.UnclaimedRewards[Account.AccountID].RemoveAt(0);
		}
	}

	/// <summary>
	/// Like the other alliance requests below, this only enqueues a slow-priority op; the server's
	/// answer is not handled in this method.
	/// </summary>
	public static void RequestAllianceList(string filter) {
		var o = new ClientOperationItem {
			op = GameClientOps.AllianceSearch,
			data = OpSerializer<string>.Serialize(filter),
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestAllianceLeaderboard(LeaderboardTypes type) {
		var o = new ClientOperationItem {
			op = GameClientOps.AllianceLeaderboard,
			data = OpSerializer<LeaderboardTypes>.Serialize(type),
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestAllianceData() {
		var o = new ClientOperationItem {
			op = GameClientOps.RequestAllianceData,
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestCreateAlliance(NewAllianceModel model) {
		var o = new ClientOperationItem {
			op = GameClientOps.CreateAlliance,
			data = OpSerializer<NewAllianceModel>.Serialize(model),
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
	}

	/// <summary>
	/// PendingAllianceId is set locally before the server answers, and the event fires right after
	/// enqueuing, not on confirmation.
	/// </summary>
	public static void RequestAllianceMembership(AllianceMembershipRequestModel model) {
		Account.account.PendingAllianceId = model.AllianceId;
		var o = new ClientOperationItem {
			op = GameClientOps.RequestAllianceMembership,
			data = OpSerializer<AllianceMembershipRequestModel>.Serialize(model),
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
		if (OnAllianceMembershipRequestSent != null) {
			OnAllianceMembershipRequestSent();
		}

	}

	/// <summary>
	/// The pending id is reset to 0 locally without waiting for the server.
	/// </summary>
	public static void RequestCancelAllianceMembershipRequest() {
		Account.account.PendingAllianceId = 0;
		var o = new ClientOperationItem {
			op = GameClientOps.CancelAllianceMembershipRequest,
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
		if (OnAllianceMembershipRequestCanceled != null) {
			OnAllianceMembershipRequestCanceled();
		}
	}

	public static void RequestAcceptAllianceMembershipRequest(int accountId) {
		var o = new ClientOperationItem {
			op = GameClientOps.AcceptAllianceMembershipRequest,
			data = OpSerializer<int>.Serialize(accountId),
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestRejectAllianceMembershipRequest(int accountId) {
		var o = new ClientOperationItem {
			op = GameClientOps.RejectAllianceMembershipRequest,
			data = OpSerializer<int>.Serialize(accountId),
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
	}

	/// <summary>
	/// Local alliance state is cleared before the op is even sent, so the reward handlers above
	/// return early from now on. The main menu is shown at once.
	/// </summary>
	public static void RequestLeaveAlliance() {
		Account.Alliance = null;
		Account.account.AllianceGuid = Guid.Empty;
		Account.account.PendingAllianceId = 0;
		var o = new ClientOperationItem {
			op = GameClientOps.LeaveAlliance,
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
		MainMenu.Show();
	}

	public static void RequestPromoteAllianceMember(int memberId) {
		var o = new ClientOperationItem {
			op = GameClientOps.AllincaePromoteMember,
			data = OpSerializer<int>.Serialize(memberId),
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestDemoteAllianceMember(int memberId) {
		var o = new ClientOperationItem {
			op = GameClientOps.AllincaeDemoteMember,
			data = OpSerializer<int>.Serialize(memberId),
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestKickAllianceMember(int memberId) {
		var o = new ClientOperationItem {
			op = GameClientOps.AllincaeKickMember,
			data = OpSerializer<int>.Serialize(memberId),
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void SubmitAllianceChatMessage(string message) {
		var o = new ClientOperationItem {
			op = GameClientOps.AllianceSubmitChatMessage,
			data = OpSerializer<string>.Serialize(message),
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
	}

	/// <summary>
	/// The current language id travels with the text so the announcement is tagged with the
	/// language it was written in.
	/// </summary>
	public static void EditAllianceAnnouncement(string message) {
		var model = new EditAllianceAnnouncementModel();
		model.Message = message;
		model.MessageLanguageId = Localization.CurrentLanguage;
		var o = new ClientOperationItem {
			op = GameClientOps.AllianceEditAnnouncement,
			data = OpSerializer<EditAllianceAnnouncementModel>.Serialize(model),
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestAllianceGemDeposit(int amount) {
		var o = new ClientOperationItem {
			op = GameClientOps.AllianceGemDeposit,
			data = OpSerializer<int>.Serialize(amount),
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestAllianceGoldDeposit(int amount) {
		var o = new ClientOperationItem {
			op = GameClientOps.AllianceGoldDeposit,
			data = OpSerializer<int>.Serialize(amount),
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestPurchaseAllianceBoost(int boostId) {
		var o = new ClientOperationItem {
			op = GameClientOps.AlliancePurchaseBoost,
			data = OpSerializer<int>.Serialize(boostId),
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestPurchaseAllianceUpgrade() {
		var o = new ClientOperationItem {
			op = GameClientOps.AlliancePurchaseUpgrade,
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
	}

	/// <summary>
	/// Raid id and difficulty are packed into a two-element array in the order [raidId,
	/// difficulty], and the receiver depends on that order.
	/// </summary>
	public static void RequestBeginAllianceRaid(int raidId, int difficulty) {
		var o = new ClientOperationItem {
			op = GameClientOps.AllianceBeginRaid,
			data = OpSerializer<int[]>.Serialize(new[] {raidId, difficulty}),
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void RequestBeginAllianceRaidEncounter(int encounterId) {
		var o = new ClientOperationItem {
			op = GameClientOps.AllianceBeginRaidEncounter,
			data = OpSerializer<int>.Serialize(encounterId),
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
	}

	/// <summary>
	/// Unlike the slow alliance requests, battle start uses realtime priority. BattleBoostID
	/// defaults to -1 and the role defaults to Defend.
	/// </summary>
	public static void RequestStartAllianceRaidEncounterBattle(List<Guid> characters, int BattleBoostID = -1, TeamRoles role = TeamRoles.Defend)
	{
		var battleRequest = new StartBattleRequestModel() {
			BattleBoostID = BattleBoostID,
			Team = characters,
            Role = role
		};

		var o = new ClientOperationItem {
			op = GameClientOps.AllianceStartRaidEncounterBattle,
			priority = GameOpPriorities.realtime,
			data = OpSerializer<StartBattleRequestModel>.Serialize(battleRequest)
		};
		GameOperationsManager.EnqueueClient(o);
	}

	/// <summary>
	/// No payload is sent; the current encounter battle is resumed, also at realtime priority.
	/// </summary>
	public static void RequestResumeAllianceRaidEncounterBattle() {
		var o = new ClientOperationItem {
			op = GameClientOps.AllianceResumeRaidEncounterBattle,
			priority = GameOpPriorities.realtime
		};
		GameOperationsManager.EnqueueClient(o);
	}

	/// <summary>
	/// Asks for the reward; ClaimAllianceReward below sends a separate accept op.
	/// </summary>
	public static void RequestAllianceReward() {
		var o = new ClientOperationItem {
			op = GameClientOps.RequestAllianceReward,
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
	}

	public static void ClaimAllianceReward() {
		var o = new ClientOperationItem {
			op = GameClientOps.AcceptAllianceReward,
			priority = GameOpPriorities.slow
		};
		GameOperationsManager.EnqueueClient(o);
	}

    ////Account
    public static event Action OnAccountAuthenticated;
	/// <summary>
	/// The failure handler below checks whether anything is subscribed to this event to decide
	/// between reporting the error and wiping device data.
	/// </summary>
	public static event Action<AccountServerResponseCode, string> OnAccountAuthenticationFailed;

	public static event Action OnAccountRegistered;
	public static event Action<AccountServerResponseCode, string> OnAccountRegistrationFailed;

	/// <summary>
	/// Raised after the session info is stored and just before the move to GameMetadataLoad.
	/// </summary>
	public static event Action OnSessionValidated;
	public static event Action OnSessionValidationFailed;

	#region Server Ops

	/// <summary>
	/// Stores the expected client and metadata versions. It tracks the game version in PlayerPrefs
	/// and clears Unity's asset cache whenever that version changes. It then chooses the next
	/// startup step.
	/// </summary>
	public static void GameValidationServerOp(ServerOperationItemModel sop)
	{
		var model = OpSerializer<ValidateGameResponseModel>.Deserialize(sop.data);
		ExpectedClientVersion = model.GameVersion;
		ExpectedMetadataVersion = model.MetadataVersion;
	
		// The hash is copied into a new array. When the server sends no hash, ExpectedMetadataHash
		// keeps its previous value.
		if (model.MetadataHash != null) {			
			ExpectedMetadataHash = new byte[model.MetadataHash.Length];
			model.MetadataHash.CopyTo(ExpectedMetadataHash, 0);
		}

		// Example: on a first run the stored value is seeded to 0, so a server version of 14
		// differs, the cache is cleaned and 14 is stored.
		if (!PlayerPrefs.HasKey("GameVersion")) {
			PlayerPrefs.SetInt("GameVersion", 0);
		}

		if (PlayerPrefs.GetInt("GameVersion") != model.GameVersion) {
			Caching.CleanCache();
			PlayerPrefs.SetInt("GameVersion", model.GameVersion);
		}

		// The outdated check comes first, so an old build sees the update screen even during
		// maintenance. Authentication starts only when neither condition holds; for example,
		// server version 20 against a build code of 18 shows OutdatedAppMenu.
		if (model.GameVersion > ManagerInit.GameVersionCode) {
			OutdatedAppMenu.Show();
		}
		else if (model.SystemOffline) {
			ModalSystemMaintenance.Show();
		}
		else {
			AuthManager.StartPlayerAuthentication();
		}
	}

	/// <summary>
	/// An empty SessionGuid is treated as fatal. Session info is stored before the event fires, so
	/// listeners can already use it.
	/// </summary>
	public static void AccountAuthenticatedServerOp(ServerOperationItemModel sop){
		var model = OpSerializer<AuthSessionResponseModel>.Deserialize(sop.data);
		if (model.SessionGuid != Guid.Empty) {
            Debug.LogFormat("Setting AuthGuid - AccountAuthenticatedServerOp");
			AuthManager.SetAuthSessionInfo(model);

			if (OnAccountAuthenticated != null) {
				OnAccountAuthenticated();
			}

            Game.TransitionGameState(GameRunningState.GameMetadataLoad);
		}
		else {
			Game.TransitionGameState(GameRunningState.FatalException);
		}
	}

	/// <summary>
	/// With a subscriber, the error is only forwarded and no state changes. Without one, stored
	/// device data is wiped and the game returns to DeviceRegistration.
	/// </summary>
	public static void AccountAuthenticationFailedServerOp(ServerOperationItemModel sop)
    {
        if (OnAccountAuthenticationFailed != null) {
            var model = OpSerializer<AuthErrorResponseModel>.Deserialize(sop.data);
            // A missing, empty or whitespace-only server message is replaced with "Login Failed" so
            // the listener always gets text to show. The untrimmed message is passed on when it has
            // content.
            OnAccountAuthenticationFailed(model.ErrorCode, string.IsNullOrWhiteSpace(model.ResponseMessage) ? "Login Failed" : model.ResponseMessage);
        }
        else {
			AuthManager.WipeDevData();
            Game.TransitionGameState(GameRunningState.DeviceRegistration);
        }
	}

	/// <summary>
	/// Unlike authentication, this moves to metadata load only when metadata is not yet loaded, so
	/// registering after startup keeps the current state.
	/// </summary>
	public static void AccountRegisteredServerOp(ServerOperationItemModel sop)
    {
		var model = OpSerializer<AuthSessionResponseModel>.Deserialize(sop.data);
		if (model.SessionGuid != Guid.Empty) {
            Debug.LogFormat("Setting AuthGuid - AccountRegisteredServerOp");
            AuthManager.SetAuthSessionInfo(model);

			if (OnAccountRegistered != null) {
				OnAccountRegistered();
			}

			if (!GameMetadata.GameMetadataLoaded) {
				Game.TransitionGameState(GameRunningState.GameMetadataLoad);
			}
		}
		else {
			Game.TransitionGameState(GameRunningState.FatalException);
		}
	}

	/// <summary>
	/// The message is forwarded as received, with no fallback text and no state change.
	/// </summary>
	public static void AccountRegistrationFailedServerOp(ServerOperationItemModel sop) {
		var model = OpSerializer<AuthErrorResponseModel>.Deserialize(sop.data);
		if (OnAccountRegistrationFailed != null) {
			OnAccountRegistrationFailed(model.ErrorCode, model.ResponseMessage);
		}
	}

	/// <summary>
	/// Missing data and an empty SessionGuid both end in FatalException.
	/// </summary>
	public static void SessionValidationCompletedServerOp(ServerOperationItemModel sop){
		if (sop.data != null) {
			var model = OpSerializer<AuthSessionResponseModel>.Deserialize(sop.data);

			if (model.SessionGuid != Guid.Empty) {
                Debug.LogFormat("Setting AuthGuid - SessionValidationCompletedServerOp");
				AuthManager.SetAuthSessionInfo(model);
				
				if (OnSessionValidated != null) {
					OnSessionValidated();
				}
				Game.TransitionGameState(GameRunningState.GameMetadataLoad);
			}
			else {
				Game.TransitionGameState(GameRunningState.FatalException);
			}
		}
		else {
			Game.TransitionGameState(GameRunningState.FatalException);
		}
	}

	/// <summary>
	/// Reacts to the error code, then always raises OnSessionValidationFailed, even when a device
	/// authentication retry was just queued.
	/// </summary>
	public static void SessionValidationFailedServerOp(ServerOperationItemModel sop){
		if (sop.data != null) {
			var model = OpSerializer<AuthErrorResponseModel>.Deserialize(sop.data);
			// InvalidApplicationID and SuccessFacebookLinked do nothing here, and codes that are
			// not listed also fall through with no action.
			switch (model.ErrorCode) {
				case AccountServerResponseCode.AccountLocked:
					Debug.Log("******** Showing Account Locked Message ********");
					LockedAccountMenu.Show();
					break;
				case AccountServerResponseCode.InvalidSession:
					Debug.Log("******** Showing Invalid Session ********");
					// With stored auth data, the client retries by authenticating the device;
					// otherwise it goes to the login screen.
					if (AuthManager.HaveAuthData) {
						Debug.LogFormat(
							"AuthManager.HaveAuthData [{0}] AuthManager.AuthConfig.AccountGuid [{1}]",
							AuthManager.HaveAuthData.ToString(), AuthManager.AuthConfig.AccountGuid);
						RequestAuthenticateDevice();
					}
					else {
						Debug.Log("Validation failed [INVALID_SESSION_ID]. Going to Login Screen.");
						Game.TransitionGameState(GameRunningState.LoginScreen);
					}
					break;
				case AccountServerResponseCode.InvalidApplicationID:
				case AccountServerResponseCode.SuccessFacebookLinked:
					break;
				case AccountServerResponseCode.ServerError:
					SystemLogger.LogError(model.ResponseMessage, "");
					break;
			}
		}
		else {
			// A reply without data is handled the same way as InvalidSession.
			if (AuthManager.HaveAuthData) {
				RequestAuthenticateDevice();
			}
			else {
				Debug.Log("Validation failed. [sop.data is null] Going to Login Screen.");
				Game.TransitionGameState(GameRunningState.LoginScreen);
			}
		}
		if (OnSessionValidationFailed != null) {
			OnSessionValidationFailed();
		}
	}

	/// <summary>
	/// A device registration reply has the same form as a session validation reply and goes through
	/// the same checks.
	/// </summary>
	public static void DeviceRegisteredServerOp(ServerOperationItemModel sop){
		SessionValidationCompletedServerOp(sop);
	}

	/// <summary>
	/// Any device registration failure is fatal.
	/// </summary>
	public static void DeviceRegistrationFailedServerOp(ServerOperationItemModel sop){
		Game.TransitionGameState(GameRunningState.FatalException);
	}

	#endregion

	#region Client Requests

	/// <summary>
	/// This is the first op of startup and is sent at realtime priority; its reply reaches
	/// GameValidationServerOp.
	/// </summary>
	public static void RequestGameValidation(){
		var model = new ValidateGameRequestModel {
			ApplicationGuid = AuthManager.ApplicationGuid,
			DeviceTypeID = Game.DeviceTypeID
		};
		var co = new ClientOperationItem {
			op = GameClientOps.ValidateGame,
			data = OpSerializer<ValidateGameRequestModel>.Serialize(model),
			priority = GameOpPriorities.realtime
		};
		GameOperationsManager.EnqueueClient(co);
	}

	/// <summary>
	/// Builds a multi-line text description of the device from Unity's SystemInfo. A new DeviceGuid
	/// is generated on every call, so each call registers the device under a new guid.
	/// </summary>
	public static void RequestRegisterDevice(){
		Debug.Log("Registering Device Info");
		var deviceInfos = " [Model] " + SystemInfo.deviceModel + "\n";
		deviceInfos += " [Name]  " + SystemInfo.deviceName + "\n";
		deviceInfos += " [Type]  " + SystemInfo.deviceType + "\n";         // e.g. "Handheld" (iOS, Android)
		
		// If reading the unique identifier or the graphics id throws, the error is swallowed and
		// the text simply leaves out those lines.
		try {
			deviceInfos += " [UDID]  " + DeviceInfo.deviceUniqueIdentifier + "\n";
			deviceInfos += " [GDID] " + SystemInfo.graphicsDeviceID + "\n";
		}
		catch { }
		
        deviceInfos += " [OS] " + SystemInfo.operatingSystem + "\n";       // e.g. "Mac OS X 10.6.8 (10K549)"
        deviceInfos += " [# of Processors] " + SystemInfo.processorCount + "\n";
        deviceInfos += " [Processor Type] " + SystemInfo.processorType + "\n"; // e.g. "Intel(R) Pentium(R) M processor 1.86GHz"
        deviceInfos += " [Total System Memory] " + SystemInfo.systemMemorySize + "\n"; // system RAM in Megabytes

		var model = new DeviceRegistrationRequestModel {
			ApplicationGuid = AuthManager.ApplicationGuid,
			DeviceGuid = Guid.NewGuid(),
			DeviceTypeID = Game.DeviceTypeID,
			DeviceInfo = deviceInfos
		};
		var co = new ClientOperationItem {
			op = GameClientOps.RequestDeviceRegistration,
			priority = GameOpPriorities.realtime,
			data = OpSerializer<DeviceRegistrationRequestModel>.Serialize(model)
		};
		GameOperationsManager.EnqueueClient(co);
		Debug.Log("Device Info Op sent to server.");
	}

	/// <summary>
	/// Logs the Adjust attribution and forwards its fields with the current AccountID. ClickLabel
	/// is sent but is not part of the log line.
	/// </summary>
	public static void AdjustAttributionUpdated(com.adjust.sdk.AdjustAttribution attribution) {
		Debug.LogFormat("Adjust Attribution Log:\n   AdGroup [{0}]\n   AdId [{1}]\n   Campaign [{2}]\n   Creative [{3}]\n   Network [{4}]\n   TrackerName [{5}]\n   TrackerToken [{6}]\n   UserId [{7}]",
			attribution.adgroup, attribution.adid, attribution.campaign, attribution.creative, attribution.network, attribution.trackerName, attribution.trackerToken, Account.AccountID);

		var model = new AdjustAttributionModel {
			AdGroup = attribution.adgroup,
			AdId = attribution.adid,
			Campaign = attribution.campaign,
			ClickLabel = attribution.clickLabel,
			Creative = attribution.creative,
			Network = attribution.network,
			TrackerName = attribution.trackerName,
			TrackerToken = attribution.trackerToken,
			UserId = Account.AccountID
		};
		var co = new ClientOperationItem {
			op = GameClientOps.ActivateCampaign,
			priority = GameOpPriorities.realtime,
			data = OpSerializer<AdjustAttributionModel>.Serialize(model)
		};
		GameOperationsManager.EnqueueClient(co);
		Debug.Log("Adjust Attribution sent to server.");
	}

	/// <summary>
	/// Uses the stored device and account guids. Unlike the other authentication requests, it sets
	/// no priority, so ClientOperationItem's default applies.
	/// </summary>
	public static void RequestAuthenticateDevice(){
		SystemLogger.LogDebug("RequestAuthenticateDevice", "");
		var model = new AuthenticateUserRequestModel {
			ApplicationGuid = AuthManager.ApplicationGuid,
			DeviceGuid = AuthManager.deviceGuid,
			AccountGuid = AuthManager.accountGuid
		};
		var co = new ClientOperationItem {
			op = GameClientOps.RequestUserAuthentication,
			data = OpSerializer<AuthenticateUserRequestModel>.Serialize(model)
		};
		GameOperationsManager.EnqueueClient(co);
	}

	/// <summary>
	/// AccountGuid is left empty, so the request identifies the user by email and password rather
	/// than by the stored account guid.
	/// </summary>
	public static void RequestAuthenticateUser(string Username, string Password) {
		SystemLogger.LogDebug("RequestAuthenticateUser called for " + Username, "");
		var model = new AuthenticateUserRequestModel {
			Email = Username,
			Password = Password,
			ApplicationGuid = AuthManager.ApplicationGuid,
			DeviceGuid = AuthManager.deviceGuid,
			AccountGuid = Guid.Empty
		};
		var co = new ClientOperationItem {
			op = GameClientOps.RequestUserAuthentication,
			data = OpSerializer<AuthenticateUserRequestModel>.Serialize(model),
			priority = GameOpPriorities.realtime
		};
		GameOperationsManager.EnqueueClient(co);
	}

	/// <summary>
	/// Only Facebook with an active login sends anything; any other case returns silently, with no
	/// op and no event.
	/// </summary>
	public static void RequestAuthenticateSocialUser(SocialNetworkProviders provider) {
		if (provider == SocialNetworkProviders.Facebook && FB.IsLoggedIn) {
			var model = new AuthenticateUserRequestModel {
				ApplicationGuid = AuthManager.ApplicationGuid,
				DeviceGuid = AuthManager.deviceGuid,
				SocialProvider = SocialNetworkProviders.Facebook,
				SocialAccountID = AccessToken.CurrentAccessToken.UserId,
				SocialNetworkToken = AccessToken.CurrentAccessToken.TokenString,
			};
			var co = new ClientOperationItem {
				op = GameClientOps.RequestUserAuthentication,
				data = OpSerializer<AuthenticateUserRequestModel>.Serialize(model),
				priority = GameOpPriorities.realtime
			};
			GameOperationsManager.EnqueueClient(co);
		}
	}

	/// <summary>
	/// The display name is logged before the provider check. The analytics event is logged only
	/// when the bind op is actually enqueued.
	/// </summary>
	public static void BindSocialAccountRequest(SocialNetworkProviders provider){
        SystemLogger.LogDebug(string.Format("Binding social token with displayname {0}", Account.DisplayName), "SOCIAL");
		if (provider == SocialNetworkProviders.Facebook && FB.IsLoggedIn) {
			var model = new BindSocialTokenRequest {
				AccountGuid = AuthManager.accountGuid,
				Provider = provider,
				SocialAccountID = AccessToken.CurrentAccessToken.UserId,
				SocialToken = AccessToken.CurrentAccessToken.TokenString,
				DisplayName = Account.DisplayName,
				DisplayNameLanguageId = Account.DisplayNameLanguageId
			};
			var co = new ClientOperationItem {
				op = GameClientOps.RequestBindSocialTokenWithAccount,
				data = OpSerializer<BindSocialTokenRequest>.Serialize(model),
				priority = GameOpPriorities.realtime
			};
			GameOperationsManager.EnqueueClient(co);
			Analytics.EGGLog("facebook_register");
		}
	}

	/// <summary>
	/// Sends the current account and session guids with the new credentials and the current
	/// language. The analytics event is logged on every call, before any server reply.
	/// </summary>
	public static void RequestRegisterUser(string Email, string DisplayName, string Password) {
		var model = new RegisterUserRequestModel {
			AccountGuid = AuthManager.accountGuid,
			Email = Email,
			Password = Password,
			DisplayName = DisplayName,
			DisplayNameLanguageId = Localization.CurrentLanguage,
			SessionGuid = AuthManager.authSessionGuid
		};
		var co = new ClientOperationItem {
			op = GameClientOps.RequestUserRegistration,
			data = OpSerializer<RegisterUserRequestModel>.Serialize(model),
			priority = GameOpPriorities.realtime
		};
		GameOperationsManager.EnqueueClient(co);
		Analytics.EGGLog("email_register");
	}

	#endregion
}
