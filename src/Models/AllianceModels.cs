using System;
using System.Collections.Generic;

namespace TorlaNex.MightAndMayhem.Client.Models
{
    /// <summary>
    /// An alliance as it appears in lists: search results and alliance leaderboards.
    /// </summary>
    public class AllianceListData
    {
        public int AllianceId;
    }

    /// <summary>
    /// The alliance the account belongs to (Account.Alliance).
    /// </summary>
    public class AllianceData
    {
        /// <summary>Members keyed by account id.</summary>
        public Dictionary<int, AllianceMemberData> Members = new Dictionary<int, AllianceMemberData>();

        /// <summary>
        /// Rewards not yet claimed, keyed by account id. Each pending reward is one entry.
        /// </summary>
        public Dictionary<int, List<AllianceRewardDataModel>> UnclaimedRewards = new Dictionary<int, List<AllianceRewardDataModel>>();

        /// <summary>
        /// Purchased alliance boosts: boost id -> the server time at which the boost expires. A
        /// boost is active while its expiry is later than ServerTime.Now.
        /// </summary>
        public Dictionary<int, DateTime> ActiveBoosts = new Dictionary<int, DateTime>();
    }

    /// <summary>
    /// One member of an alliance.
    /// </summary>
    public class AllianceMemberData
    {
        public int AccountId;
    }

    /// <summary>
    /// A reward handed out by the alliance. Older payloads carry crate counts in Crates; the client
    /// folds them into Chest when the reward arrives.
    /// </summary>
    public class AllianceRewardDataModel
    {
        public AllianceRewardChestModel Chest = new AllianceRewardChestModel();
        public AllianceRewardCratesModel Crates;
    }

    /// <summary>
    /// What an alliance reward chest holds.
    /// </summary>
    public class AllianceRewardChestModel
    {
        public ChestTypes ChestType;
        public int CharacterCrates;
        public int PremiumCharacterCrates;
        public int ItemCrates;
        public int PremiumItemCrates;
    }

    /// <summary>
    /// The crate counts of an older alliance reward payload.
    /// </summary>
    public class AllianceRewardCratesModel
    {
        public int StandardCharacterCrates;
        public int PremiumCharacterCrates;
        public int StandardItemCrates;
        public int PremiumItemCrates;
    }

    /// <summary>
    /// The kind of an alliance reward chest. None is a chest without a type.
    /// </summary>
    public enum ChestTypes
    {
        None,
        Crates
    }

    /// <summary>
    /// Request to create an alliance.
    /// </summary>
    public class NewAllianceModel
    {
    }

    /// <summary>
    /// Request to join an alliance.
    /// </summary>
    public class AllianceMembershipRequestModel
    {
        public int AllianceId;
    }

    /// <summary>
    /// Request to change the alliance announcement. MessageLanguageId is the language the text is in.
    /// </summary>
    public class EditAllianceAnnouncementModel
    {
        public string Message;
        public int MessageLanguageId;
    }
}
