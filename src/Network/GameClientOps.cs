namespace TorlaNex.MightAndMayhem.Client.Models
{
	/// <summary>
	/// Op codes of the client's requests. The code travels on the wire as an int, so the server
	/// must use this same numbering.
	/// </summary>
	public enum GameClientOps
	{
		// Boot and authentication
		ValidateGame,
		RequestDeviceRegistration,
		RequestUserAuthentication,
		RequestUserRegistration,
		RequestBindSocialTokenWithAccount,
		authRegister,
		authValidate,
		ActivateCampaign,
		RequestGameMetadata,
		RequestAccountData,

		// Characters and castle
		characterBoost,
		characterTrain,
		characterFinishTraining,
		characterUpgrade,
		characterPurchase,
		characterPurchaseSpecialCharacter,
		characterEarlyPurchase,
		characterDestroy,
		characterPurchaseCharacterCrate,
		castleUpgrade,
		accountBarracksDataForAccount,
		setActiveSkinPackage,
		purchaseSkinPackage,

		// Items
		itemUpgrade,
		itemSell,
		itemMassSell,
		itemEquip,
		itemUnequip,
		itemPurchaseItemCrate,

		// Campaign
		StartMission,
		OpenMapChest,
		OpenCampaignChest,

		// Daily quests and rewards
		DailyQuestReward,
		StartDailyQuest,
		CycleDailyQuest,
		UnlockDailyQuestSlot,
		DailyReward,
		DailyRewardReroll,

		// Arena and leaderboards
		ClaimArenaTournamentReward,
		ClaimArenaTournamentSeasonReward,
		LeaderboardData,

		// Alliances
		AllianceSearch,
		AllianceLeaderboard,
		RequestAllianceData,
		CreateAlliance,
		RequestAllianceMembership,
		CancelAllianceMembershipRequest,
		AcceptAllianceMembershipRequest,
		RejectAllianceMembershipRequest,
		LeaveAlliance,
		AllincaePromoteMember,
		AllincaeDemoteMember,
		AllincaeKickMember,
		AllianceSubmitChatMessage,
		AllianceEditAnnouncement,
		AllianceGemDeposit,
		AllianceGoldDeposit,
		AlliancePurchaseBoost,
		AlliancePurchaseUpgrade,
		AllianceBeginRaid,
		AllianceBeginRaidEncounter,
		AllianceStartRaidEncounterBattle,
		AllianceResumeRaidEncounterBattle,
		RequestAllianceReward,
		AcceptAllianceReward
	}
}
