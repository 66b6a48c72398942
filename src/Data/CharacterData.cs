using System;
using System.Collections.Generic;

namespace TorlaNex.MightAndMayhem.Client.Data
{
    /// <summary>
    /// A hero the account owns.
    /// CompletionTime tells its state: DataUtils.MaxValue is a fallen hero waiting for revival; a
    /// time after ServerTime.Now is a hero in training; anything else is a deployable hero.
    /// </summary>
    public class CharacterData
    {
        public Guid CharacterGuid;
        public int CharacterId;
        public int Level;
        /// <summary>Orbs put into the current level.</summary>
        public int Boost;
        public int Evolution;
        public DateTime CompletionTime;
        public List<ItemData> EQuippedItems = new List<ItemData>();
        public List<int> OwnedSkinPackages = new List<int>();
        public int ActiveSkinPackage;

        #region State

        public bool IsTraining
        {
            get { return CompletionTime != DataUtils.MaxValue && CompletionTime > ServerTime.Now; }
        }

        public bool IsDeployable
        {
            get { return CompletionTime != DataUtils.MaxValue && !IsTraining; }
        }

        /// <summary>The hero falls and waits for revival.</summary>
        public void Kill()
        {
            CompletionTime = DataUtils.MaxValue;
        }

        #endregion

        #region Training

        /// <summary>Seconds of training for a hero of this level.</summary>
        public int TrainingTimeCost
        {
            get { return GameMetadata.TrainingTimes.GetValueOrDefault(Level); }
        }

        /// <summary>Seconds until training completes; 0 when not training.</summary>
        public double TrainingTimeRemaining
        {
            get
            {
                if (!IsTraining)
                    return 0;
                return (CompletionTime - ServerTime.Now).TotalSeconds;
            }
        }

        /// <summary>Gems to finish the remaining training now: the hourly rate of the metadata for the time left, rounded up.</summary>
        public int FinishTrainingCost
        {
            get { return (int)Math.Ceiling(TrainingTimeRemaining / 3600d * GameMetadata.FinishTrainingGemsPerHour); }
        }

        #endregion

        #region Boost

        /// <summary>
        /// Orbs needed to go from the given level to the next. A level without a requirement in
        /// the metadata cannot be passed.
        /// </summary>
        public static int GetBoostRequirementForLevel(int level)
        {
            int requirement;
            if (GameMetadata.BoostRequirements.TryGetValue(level, out requirement))
                return requirement;
            return int.MaxValue;
        }

        /// <summary>The level the hero would reach with this many more orbs, up to the maximum level.</summary>
        public int GetProjectedLevelForBoostAdjustment(int amount)
        {
            int level = Level;
            long boost = (long)Boost + amount;
            while (level < DataUtils.MaximumCharacterLevel && boost >= GetBoostRequirementForLevel(level))
            {
                boost -= GetBoostRequirementForLevel(level);
                level++;
            }
            return level;
        }

        #endregion

        #region Metadata

        public Character GetMetadata()
        {
            return GameMetadata.Characters[CharacterId];
        }

        public CharacterEvolution GetEvolution()
        {
            return GetMetadata().Evolutions[Evolution];
        }

        /// <summary>The localized name of the hero's current evolution.</summary>
        public string GetName()
        {
            return Localization.GetString(GetMetadata().GetName(Evolution));
        }

        public int ItemSlots()
        {
            return GetEvolution().ItemSlots;
        }

        #endregion
    }
}
