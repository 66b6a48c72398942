using System.Collections.Generic;

namespace TorlaNex.MightAndMayhem.Client.Data
{
    /// <summary>
    /// Metadata of a campaign zone: a group of missions.
    /// </summary>
    public class Zone
    {
        public int ID;
        public List<int> MissionIDs = new List<int>();

        /// <summary>
        /// A zone is unlocked when one of its missions is open: completed, unlocked by a completed
        /// mission, or a starting mission that no mission unlocks.
        /// </summary>
        public bool IsUnlocked()
        {
            List<int> completed = Account.account.CampaignMissions;
            foreach (int missionId in MissionIDs)
            {
                if (completed.Contains(missionId))
                    return true;

                bool unlockedByAny = false;
                foreach (Mission mission in GameMetadata.Missions.Values)
                {
                    if (!mission.UnlockedMissionIDs.Contains(missionId))
                        continue;

                    unlockedByAny = true;
                    if (completed.Contains(mission.ID))
                        return true;
                }

                if (!unlockedByAny)
                    return true;
            }
            return false;
        }
    }
}
