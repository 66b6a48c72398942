using System;
using System.Collections.Generic;
using TorlaNex.MightAndMayhem.Client.Data;

namespace TorlaNex.MightAndMayhem.Client.Models
{
    /// <summary>
    /// Request to boost a hero by an amount of orbs.
    /// </summary>
    public class BoostCharacterRequestModel
    {
        public Guid CharacterGuid;
        public int BoostAmount;
    }

    /// <summary>
    /// Request to finish a hero's training at once. Cost is the currency the client paid.
    /// </summary>
    public class FinishTrainingCharacterRequestModel
    {
        public Guid CharacterGuid;
        public int Cost;
    }

    /// <summary>
    /// Request to wear one of the hero's owned skins.
    /// </summary>
    public class SetActiveSkinRequestModel
    {
        public Guid CharacterGuid;
        public int SkinId;
    }

    /// <summary>
    /// Request to buy a skin for a hero.
    /// </summary>
    public class PurchaseSkinRequestModel
    {
        public Guid CharacterGuid;
        public int SkinId;
    }

    /// <summary>
    /// The server's answer to a hero evolution: the items taken out of the inventory by it.
    /// </summary>
    public class CharacterUpgradeResponseModel
    {
        public List<Guid> RemovedItems;
    }

    /// <summary>
    /// An opened hero crate: the hero it gave.
    /// </summary>
    public class CharacterCrateDataModel
    {
        public CharacterData Character;
    }

    /// <summary>
    /// A castle upgrade. UnlockedCharacter is the hero the new castle level unlocks, or null.
    /// </summary>
    public class CastleUpgradeDataModel
    {
        public CharacterData UnlockedCharacter;
    }

    /// <summary>
    /// A change to a hero's health that lasts beyond the battle, sent by the server when the hero
    /// was damaged elsewhere. A negative HealthModification is damage.
    /// </summary>
    public class PersistedCharacterHealthModification
    {
        public Guid CharacterGuid;
        public int HealthModification;
    }
}
