using System;

namespace TorlaNex.MightAndMayhem.Client.Data
{
    /// <summary>
    /// An item the account owns. A blank one (empty Guid) fills an empty equipment slot.
    /// </summary>
    public class ItemData
    {
        public Guid ItemGuid;
        public int ItemId;
        public int ItemLevel;

        public ItemData()
        {
        }

        public ItemData(ItemData other)
        {
            ItemGuid = other.ItemGuid;
            ItemId = other.ItemId;
            ItemLevel = other.ItemLevel;
        }

        public string GetLocalizedName()
        {
            return Localization.GetString(GameMetadata.Items[ItemId].NameId);
        }
    }
}
