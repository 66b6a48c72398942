using System;
using System.Collections.Generic;
using TorlaNex.MightAndMayhem.Client.Models;
using TorlaNex.MightAndMayhem.Client.Models.BattleSystem;

namespace TorlaNex.MightAndMayhem.Client.Data
{
    /// <summary>
    /// The player's account as the server sends it (FullAccountData.account) and as it is written
    /// to AccountData.bin on reset.
    /// </summary>
    public class AccountData
    {
        /// <summary>End of the current arena season; set from the game metadata.</summary>
        public static DateTime ArenaTournamentSeasonEndDate;

        #region Profile

        public int AccountID;
        public string DisplayName;
        public int DisplayNameLanguageId;
        public int ActiveLanguageId;
        public int PlayerLevel;
        public Dictionary<string, string> ProfileData = new Dictionary<string, string>();
        public Dictionary<AccountStatistics, int> AccountStats = new Dictionary<AccountStatistics, int>();

        /// <summary>The server's clock when it sent the account.</summary>
        public DateTime CurrentServerTime;

        #endregion

        #region Currencies and crates

        public int Gold;
        public int Gems;
        public int Orbs;
        public int Dust;
        public int Tokens;
        public int Trophies;

        public int StandardCharacterCrates;
        public int PremiumCharacterCrates;
        public int EliteCharacterCrates;
        public int StandardItemCrates;
        public int PremiumItemCrates;

        #endregion

        #region Heroes and items

        public List<CharacterData> CHaracters = new List<CharacterData>();
        public List<ItemData> ITems = new List<ItemData>();

        #endregion

        #region Campaign

        /// <summary>Missions completed at the current campaign difficulty.</summary>
        public List<int> CampaignMissions = new List<int>();
        /// <summary>Missions whose campaign chest has been opened.</summary>
        public List<int> CampaignChests = new List<int>();
        public int CampaignDifficulty;
        public DateTime NextMapChest;

        /// <summary>A mission's chest is unlocked once the mission is completed.</summary>
        public bool CampaignChestUnlocked(int missionId)
        {
            return CampaignMissions.Contains(missionId);
        }

        /// <summary>A mission's chest is available until it is opened.</summary>
        public bool CampaignChestAvailable(int missionId)
        {
            return !CampaignChests.Contains(missionId);
        }

        #endregion

        #region Daily quests and rewards

        public List<DailyQuestData> DailyQuests = new List<DailyQuestData>();
        public int DailyQuestLimit;
        public int DailyQuestCounter;
        public DateTime LastDailyQuest;

        public List<int> DailyRewardOptions = new List<int>();
        public int CurrentDailyRewardId;
        public DateTime LastDailyReward;
        public DateTime LastDailyGiftSent;
        public DateTime LastAdWatched;

        #endregion

        #region Battle

        /// <summary>Battle boost id -> count held.</summary>
        public Dictionary<int, int> BattleBoosts = new Dictionary<int, int>();
        public List<int> BattleFlags = new List<int>();
        public int ActiveBattleFlagID;

        public List<int> ArenaTournamentRewardsClaimed = new List<int>();
        public int UnclaimedArenaSeasonRewards;

        public EliteTournamentData EliteTournamentData = new EliteTournamentData();
        public DateTime LastWorldEventCompletion;

        /// <summary>The battle in progress, kept so it can be resumed.</summary>
        public BattleState LastBattleState;

        #endregion

        #region Alliance

        public Guid AllianceGuid;
        public int PendingAllianceId;

        #endregion
    }

    /// <summary>
    /// The account's elite tournament draft.
    /// </summary>
    public class EliteTournamentData
    {
        public List<int> DraftedBattleBoosts = new List<int>();
    }
}
