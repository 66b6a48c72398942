using System.Collections.Generic;

namespace TorlaNex.MightAndMayhem.Client.Data
{
    /// <summary>
    /// Metadata of an item.
    /// </summary>
    public class Item
    {
        public int ID;
        public int NameId;
        /// <summary>Plain name, used in analytics.</summary>
        public string Name;
        /// <summary>Gems paid to take the item off a hero.</summary>
        public int UnequipCost;
        /// <summary>Item level -> gold to upgrade from that level.</summary>
        public Dictionary<int, int> UpgradeCosts = new Dictionary<int, int>();
        /// <summary>Item level -> gold paid when the item is sold.</summary>
        public Dictionary<int, int> SellValues = new Dictionary<int, int>();

        /// <summary>A level without an upgrade cost cannot be upgraded: no amount of gold pays it.</summary>
        public int GetUpgradeCost(int level)
        {
            int cost;
            if (UpgradeCosts.TryGetValue(level, out cost))
                return cost;
            return int.MaxValue;
        }

        public int GetSellValue(int level)
        {
            return SellValues.GetValueOrDefault(level);
        }
    }
}
