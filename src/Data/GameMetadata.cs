/*
 * Holds the game's data tables and rule values as static properties, which Load fills from one
 * server metadata model and the rest of the client reads. Load rebuilds the ID-keyed tables, takes
 * the other collections as given and copies the scalar rules. Only then does it set
 * GameMetadataLoaded, so readers should check that flag first. The time-based helpers check
 * WorldEvents and Sales against ServerTime.Now, and GetCharacterPool merges the CharacterPools
 * lists by castle level.
 */
using System;
using System.Collections.Generic;
using TorlaNex.MightAndMayhem.Client.Models;

namespace TorlaNex.MightAndMayhem.Client.Data
{
    /// <summary>
    /// The game's data and rules, loaded from the server's metadata.
    /// </summary>
    public static class GameMetadata
    {
        #region Tables

        /// <summary>
        /// Set only by Load, as its last step, and never set back to false.
        /// </summary>
        public static bool GameMetadataLoaded { get; private set; }

        /// <summary>
        /// Empty until Load swaps in new instances, so a reference kept from before a Load still
        /// shows the old table.
        /// </summary>
        public static Dictionary<int, Character> Characters { get; private set; } = new Dictionary<int, Character>();
        public static Dictionary<int, Item> Items { get; private set; } = new Dictionary<int, Item>();
        public static Dictionary<int, Mission> Missions { get; private set; } = new Dictionary<int, Mission>();
        public static Dictionary<int, Zone> Zones { get; private set; } = new Dictionary<int, Zone>();
        public static Dictionary<int, DailyQuest> DailyQuests { get; private set; } = new Dictionary<int, DailyQuest>();
        public static List<Sale> Sales { get; private set; } = new List<Sale>();
        public static List<WorldEvent> WorldEvents { get; private set; } = new List<WorldEvent>();
        public static Dictionary<int, List<int>> CharacterPools { get; private set; } = new Dictionary<int, List<int>>();

        #endregion

        #region Rules

        public static int MaximumCharacterLevel { get; private set; }
        public static Dictionary<int, int> BoostRequirements { get; private set; } = new Dictionary<int, int>();
        public static Dictionary<int, int> TrainingTimes { get; private set; } = new Dictionary<int, int>();
        public static int FinishTrainingGemsPerHour { get; private set; }
        public static Dictionary<int, Dictionary<int, int>> DestroyValues { get; private set; } = new Dictionary<int, Dictionary<int, int>>();
        public static Dictionary<CharacterCrateTypes, int> CharacterCrateCosts { get; private set; } = new Dictionary<CharacterCrateTypes, int>();
        public static Dictionary<ItemCrateTypes, int> ItemCrateCosts { get; private set; } = new Dictionary<ItemCrateTypes, int>();
        public static int DailyQuestEarlyActivationCost { get; private set; }
        public static int DailyQuestEarlyUnlockSlotCost { get; private set; }
        public static int MaximumDailyQuests { get; private set; }
        public static Dictionary<int, ArenaTournamentReward> ArenaTrophyRewards { get; private set; } = new Dictionary<int, ArenaTournamentReward>();
        public static Dictionary<int, ArenaTournamentReward> ArenaSeasonRewards { get; private set; } = new Dictionary<int, ArenaTournamentReward>();

        #endregion

        /// <summary>
        /// Replaces every table with the given metadata.
        /// </summary>
        public static void Load(GameMetadataModel model)
        {
            // Each table is a fresh dictionary keyed by the entry's ID; the indexer, unlike Add,
            // accepts a duplicate ID, and the later entry replaces the earlier one.
            Characters = new Dictionary<int, Character>();
            foreach (Character character in model.Characters)
                Characters[character.CharacterID] = character;

            Items = new Dictionary<int, Item>();
            foreach (Item item in model.Items)
                Items[item.ID] = item;

            Missions = new Dictionary<int, Mission>();
            foreach (Mission mission in model.Missions)
                Missions[mission.ID] = mission;

            Zones = new Dictionary<int, Zone>();
            foreach (Zone zone in model.Zones)
                Zones[zone.ID] = zone;

            DailyQuests = new Dictionary<int, DailyQuest>();
            foreach (DailyQuest quest in model.DailyQuests)
                DailyQuests[quest.ID] = quest;

            // These are kept by reference, not copied, so later changes to the model's collections
            // show here too.
            Sales = model.Sales;
            WorldEvents = model.WorldEvents;
            CharacterPools = model.CharacterPools;

            MaximumCharacterLevel = model.MaximumCharacterLevel;
            BoostRequirements = model.BoostRequirements;
            TrainingTimes = model.TrainingTimes;
            FinishTrainingGemsPerHour = model.FinishTrainingGemsPerHour;
            DestroyValues = model.DestroyValues;
            CharacterCrateCosts = model.CharacterCrateCosts;
            ItemCrateCosts = model.ItemCrateCosts;
            DailyQuestEarlyActivationCost = model.DailyQuestEarlyActivationCost;
            DailyQuestEarlyUnlockSlotCost = model.DailyQuestEarlyUnlockSlotCost;
            MaximumDailyQuests = model.MaximumDailyQuests;
            ArenaTrophyRewards = model.ArenaTrophyRewards;
            ArenaSeasonRewards = model.ArenaSeasonRewards;
            // Load also writes the arena season end into AccountData, outside these tables.
            AccountData.ArenaTournamentSeasonEndDate = model.ArenaTournamentSeasonEndDate;

            // Set last, so if any step above throws (for example on a null collection in the
            // model), the flag keeps its old value while the tables already replaced stay
            // replaced.
            GameMetadataLoaded = true;
        }

        /// <summary>
        /// The end of the world event running now; DateTime.MinValue when none runs.
        /// </summary>
        public static DateTime CurrentWorldEventEnd
        {
            get
            {
                DateTime now = ServerTime.Now;
                foreach (WorldEvent worldEvent in WorldEvents)
                {
                    // Start is inclusive and end exclusive, so an event from 10:00 to 12:00 no
                    // longer runs at 12:00; the first running event in list order wins when events
                    // overlap.
                    if (worldEvent.StartDate <= now && now < worldEvent.EndDate)
                        return worldEvent.EndDate;
                }
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Applies the best discount among the sales of this type running now. A targetId limits
        /// the sales to those made for that target (e.g. a skin); 0 takes the type-wide sales.
        /// </summary>
        public static int GetCostAdjustmentForSaleType(SaleTypes type, int cost, int targetId = 0)
        {
            DateTime now = ServerTime.Now;
            int discount = 0;
            foreach (Sale sale in Sales)
            {
                // Matching is exact: targetId 0 takes only sales whose TargetId is 0, and a
                // targeted call does not fall back to type-wide sales.
                if (sale.SaleType != type || sale.TargetId != targetId)
                    continue;
                if (now < sale.StartDate || now >= sale.EndDate)
                    continue;
                // Discounts do not stack; only the largest counts, and starting at 0 keeps a
                // negative discount from raising the price.
                discount = Math.Max(discount, sale.Discount);
            }
            // The long product avoids int overflow, and integer division rounds the amount off
            // toward zero: cost 250 with sales of 10 and 25 gives 250 - 6250/100 = 250 - 62 = 188.
            return (int)(cost - (long)cost * discount / 100);
        }

        /// <summary>
        /// Ids of the heroes a castle level offers; with includePreviousLevels, those of every
        /// level up to it too.
        /// </summary>
        public static List<int> GetCharacterPool(int castleLevel, bool includePreviousLevels)
        {
            // Always a new list with the ids copied in, so the caller may change it; a level with
            // no entry gives an empty list.
            List<int> pool = new List<int>();
            foreach (KeyValuePair<int, List<int>> level in CharacterPools)
            {
                // Ids come in the dictionary's enumeration order and are not deduplicated: with
                // {1:[3,4], 2:[4,5]}, level 2 with previous levels gives 3, 4, 4, 5 when level 1
                // is enumerated first.
                if (level.Key == castleLevel || (includePreviousLevels && level.Key < castleLevel))
                    pool.AddRange(level.Value);
            }
            return pool;
        }
    }
}
