using System;
using TorlaNex.MightAndMayhem.Client.Models;

namespace TorlaNex.MightAndMayhem.Client.Data
{
    /// <summary>
    /// Metadata of a daily quest.
    /// </summary>
    public class DailyQuest
    {
        public int ID;
        public int TitleId;
        public int DescriptionId;
        /// <summary>Progress needed to complete the quest.</summary>
        public int TargetValue;
        public CurrencyTypes RewardCurrencyType;
        public int RewardValue;

        /// <summary>Gems to start a waiting quest at once.</summary>
        public static int EarlyActivationCost
        {
            get { return GameMetadata.DailyQuestEarlyActivationCost; }
        }

        /// <summary>Gems to unlock one more quest slot.</summary>
        public static int EarlyUnlockSlotCost
        {
            get { return GameMetadata.DailyQuestEarlyUnlockSlotCost; }
        }

        /// <summary>Most quest slots an account can have.</summary>
        public static int MaximumDailyQuests
        {
            get { return GameMetadata.MaximumDailyQuests; }
        }
    }

    /// <summary>
    /// A daily quest of the account and its progress.
    /// </summary>
    public class DailyQuestData
    {
        public int ID;
        public int Progress;
        /// <summary>When the quest becomes active; after a reward it waits a day.</summary>
        public DateTime ActivationTime;

        public bool IsActive
        {
            get { return ActivationTime <= ServerTime.Now; }
        }
    }
}
