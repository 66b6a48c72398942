using System;
using System.Collections.Generic;
using TorlaNex.MightAndMayhem.Client.Models;

namespace TorlaNex.MightAndMayhem.Client.Data
{
    public static class DataUtils
    {
        /// <summary>
        /// The completion time of a fallen hero waiting for revival (CharacterData.Kill).
        /// </summary>
        public static readonly DateTime MaxValue = DateTime.MaxValue;

        public static int MaximumCharacterLevel
        {
            get { return GameMetadata.MaximumCharacterLevel; }
        }

        /// <summary>Gem cost of a hero crate; a crate without a price in the metadata costs 0.</summary>
        public static int GetCharacterCrateCost(CharacterCrateTypes type)
        {
            return GameMetadata.CharacterCrateCosts.GetValueOrDefault(type);
        }

        /// <summary>Gem cost of an item crate; a crate without a price in the metadata costs 0.</summary>
        public static int GetItemCrateCost(ItemCrateTypes type)
        {
            return GameMetadata.ItemCrateCosts.GetValueOrDefault(type);
        }
    }
}
