using System;
using System.Collections.Generic;
using TorlaNex.MightAndMayhem.Client.Models;

namespace TorlaNex.MightAndMayhem.Client.Data
{
    /// <summary>
    /// The game metadata as the server sends it; GameMetadata.Load turns it into lookup tables.
    /// </summary>
    public class GameMetadataModel
    {
        public List<Character> Characters = new List<Character>();
        public List<Item> Items = new List<Item>();
        public List<Mission> Missions = new List<Mission>();
        public List<Zone> Zones = new List<Zone>();
        public List<DailyQuest> DailyQuests = new List<DailyQuest>();
        public List<Sale> Sales = new List<Sale>();
        public List<WorldEvent> WorldEvents = new List<WorldEvent>();

        /// <summary>Castle level -> ids of the heroes that level adds to the hero pool.</summary>
        public Dictionary<int, List<int>> CharacterPools = new Dictionary<int, List<int>>();

        public int MaximumCharacterLevel;
        /// <summary>Hero level -> orbs to reach the next level.</summary>
        public Dictionary<int, int> BoostRequirements = new Dictionary<int, int>();
        /// <summary>Hero level -> seconds of training.</summary>
        public Dictionary<int, int> TrainingTimes = new Dictionary<int, int>();
        /// <summary>Gems per hour of training left, to finish it at once.</summary>
        public int FinishTrainingGemsPerHour;
        /// <summary>Hero rarity -> hero level -> orbs refunded on dismissal.</summary>
        public Dictionary<int, Dictionary<int, int>> DestroyValues = new Dictionary<int, Dictionary<int, int>>();

        public Dictionary<CharacterCrateTypes, int> CharacterCrateCosts = new Dictionary<CharacterCrateTypes, int>();
        public Dictionary<ItemCrateTypes, int> ItemCrateCosts = new Dictionary<ItemCrateTypes, int>();

        public int DailyQuestEarlyActivationCost;
        public int DailyQuestEarlyUnlockSlotCost;
        public int MaximumDailyQuests;

        /// <summary>Trophy rank -> its reward.</summary>
        public Dictionary<int, ArenaTournamentReward> ArenaTrophyRewards = new Dictionary<int, ArenaTournamentReward>();
        /// <summary>Season rank -> its reward.</summary>
        public Dictionary<int, ArenaTournamentReward> ArenaSeasonRewards = new Dictionary<int, ArenaTournamentReward>();
        public DateTime ArenaTournamentSeasonEndDate;
    }
}
