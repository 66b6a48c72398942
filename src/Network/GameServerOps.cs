namespace TorlaNex.MightAndMayhem.Client.Models
{
	/// <summary>
	/// Op codes of the server's messages. Each one has exactly one handler in
	/// GameOperationsManager's table. The code travels on the wire as an int.
	/// </summary>
	public enum GameServerOps
	{
		// Boot and authentication
		GameValidation,
		AccountAuthenticated,
		AccountAuthenticationFailed,
		AccountRegistered,
		AccountRegistrationFailed,
		SessionValidationCompleted,
		SessionValidationFailed,
		DeviceRegistered,
		DeviceRegistrationFailed,
		GameMetadata,
		AccountData,
		ForcedDisconnect,

		// Account
		EmailVerified,
		EmailChanged,
		FacebookConnected,
		DisplayNameSet,
		GemsModified,
		GoldModified,
		OrbsModified,
		DustModified,
		TrophiesModified,

		// Characters and castle
		CharacterUpgraded,
		CharacterModified,
		CharacterAdded,
		CharacterCrateOpened,
		CharacterCratesReceived,
		CastleUpgraded,

		// Daily quests and rewards
		DailyQuestProgressModified,
		DailyQuestCompleted,
		DailyQuestRewardReceived,
		DailyQuestsReceived,
		DailyRewardOptionsReceived,

		// Leaderboards
		LeaderboardData,
		AllianceLeaderboard,

		// Messages
		Announcement,
		SystemMessage,
		SystemMailbox,
		SystemMessageOpened,

		// Alliances
		AllianceData,
		AllianceRewardAvailable,
		AllianceRewardReceived,

		// Battle and duels
		StartBattle,
		ReceiveBattleEvent,
		BattleResults,
		AllBattleAssetsLoaded,
		BattleCanceled,
		ReceiveBattleEnded,
		TerminateBattle,
		NotifyCharactersDamaged,
		DuelRequested,
		DuelRequestAccepted,
		DuelRequestRejected,
		DuelCanceled
	}
}
