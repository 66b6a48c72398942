using System;

namespace TorlaNex.MightAndMayhem.Client.Models
{
    /// <summary>
    /// Request to put an inventory item into one of a hero's item slots.
    /// </summary>
    public class EquipItemRequestModel
    {
        public Guid ItemGuid;
        public Guid CharacterGuid;
        public int ItemSlot;
    }

    /// <summary>
    /// Request to empty one of a hero's item slots.
    /// </summary>
    public class UnequipItemRequestModel
    {
        public Guid CharacterGuid;
        public int ItemSlot;
    }
}
