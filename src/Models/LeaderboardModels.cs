using System.Collections.Generic;

namespace TorlaNex.MightAndMayhem.Client.Models
{
    /// <summary>
    /// The leaderboards the server keeps. Account boards rank players by trophies, alliance boards
    /// rank alliances. The friends board is built on the client from the friend list.
    /// </summary>
    public enum LeaderboardTypes
    {
        AccountsAllTime,
        AccountsNow,
        AccountsRecent,
        AccountsFriends,
        AlliancesAllTime,
        AlliancesNow,
        AlliancesRecent
    }

    /// <summary>
    /// One leaderboard as the server sends it. Account boards fill LeaderboardAccounts, alliance
    /// boards fill LeaderboardAlliances.
    /// </summary>
    public class LeaderboardDataModel
    {
        public LeaderboardTypes LeaderboardType;
        public List<LeaderboardAccountDataModel> LeaderboardAccounts;
        public List<AllianceListData> LeaderboardAlliances;
    }

    /// <summary>
    /// One player's row on an account leaderboard. Rank is 1-based.
    /// </summary>
    public class LeaderboardAccountDataModel
    {
        public int AccountID;
        public string DisplayName;
        public int DisplayNameLanguageId;
        public int ActiveBattleFlag;
        public int Rank;
        public int Trophies;
    }
}
