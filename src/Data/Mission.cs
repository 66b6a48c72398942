using System.Collections.Generic;

namespace TorlaNex.MightAndMayhem.Client.Data
{
    /// <summary>
    /// Metadata of a campaign mission.
    /// </summary>
    public class Mission
    {
        public int ID;
        public int ZoneID;
        /// <summary>Plain name, used in analytics.</summary>
        public string Name;
        public bool HasCampaignChest;
        /// <summary>Missions that completing this one unlocks.</summary>
        public List<int> UnlockedMissionIDs = new List<int>();

        /// <summary>The difficulty the campaign is played at (the account's campaign difficulty).</summary>
        public int CurrentDifficulty()
        {
            return Account.account.CampaignDifficulty;
        }
    }
}
