namespace TorlaNex.MightAndMayhem.Client.Data
{
    public enum ArenaTournamentRewardTypes
    {
        None,
        Gold,
        Gems
    }

    /// <summary>
    /// One row of an arena reward table: what must be reached and what it gives.
    /// </summary>
    public class ArenaTournamentReward
    {
        /// <summary>Trophies for a trophy rank; for a season rank the percentile reached (shown as 100 minus it).</summary>
        public int Requirement;
        public ArenaTournamentRewardTypes RewardType;
        public int RewardValue;
    }

    /// <summary>
    /// The arena's reward tables, read from the metadata.
    /// </summary>
    public static class ArenaTournament
    {
        /// <summary>The reward of a trophy rank; None for a rank without one.</summary>
        public static ArenaTournamentRewardTypes GetTrophyRankReward(int rank)
        {
            ArenaTournamentReward reward;
            if (!GameMetadata.ArenaTrophyRewards.TryGetValue(rank, out reward))
                return ArenaTournamentRewardTypes.None;
            return reward.RewardType;
        }

        /// <summary>Trophies needed to claim a trophy rank's reward.</summary>
        public static int GetTrophyRankRequirement(int rank)
        {
            ArenaTournamentReward reward;
            if (!GameMetadata.ArenaTrophyRewards.TryGetValue(rank, out reward))
                return int.MaxValue;
            return reward.Requirement;
        }

        /// <summary>Reward amount of a season rank; 0 for a rank without one.</summary>
        public static int GetSeasonRankReward(int rank)
        {
            ArenaTournamentReward reward;
            if (!GameMetadata.ArenaSeasonRewards.TryGetValue(rank, out reward))
                return 0;
            return reward.RewardValue;
        }

        /// <summary>Percentile required for a season rank.</summary>
        public static int GetSeasonRankRequirement(int rank)
        {
            ArenaTournamentReward reward;
            if (!GameMetadata.ArenaSeasonRewards.TryGetValue(rank, out reward))
                return 0;
            return reward.Requirement;
        }
    }
}
