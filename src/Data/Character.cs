using System.Collections.Generic;
using TorlaNex.MightAndMayhem.Client.Models;

namespace TorlaNex.MightAndMayhem.Client.Data
{
    /// <summary>
    /// Metadata of a hero.
    /// </summary>
    public class Character
    {
        public int CharacterID;
        public int Rarity;
        /// <summary>Evolution number -> its data, as CharacterData.Evolution counts.</summary>
        public Dictionary<int, CharacterEvolution> Evolutions = new Dictionary<int, CharacterEvolution>();
        /// <summary>Skin id -> skin on sale for this hero.</summary>
        public Dictionary<int, CharacterSkin> Skins = new Dictionary<int, CharacterSkin>();

        /// <summary>
        /// True when a next evolution exists and the hero has reached the level it requires.
        /// </summary>
        public bool CanEvolve(int evolution, int level)
        {
            CharacterEvolution next;
            if (!Evolutions.TryGetValue(evolution + 1, out next))
                return false;
            return level >= next.RequiredLevel;
        }

        /// <summary>Gold to evolve from the given evolution to the next.</summary>
        public int GetEvolutionCost(int evolution)
        {
            return Evolutions[evolution + 1].Cost;
        }

        /// <summary>Orbs refunded when a hero of this rarity and level is dismissed.</summary>
        public int GetDestroyValue(int level)
        {
            Dictionary<int, int> values;
            if (!GameMetadata.DestroyValues.TryGetValue(Rarity, out values))
                return 0;
            return values.GetValueOrDefault(level);
        }

        /// <summary>String id of the hero's name at the given evolution.</summary>
        public int GetName(int evolution)
        {
            return Evolutions[evolution].NameId;
        }
    }

    /// <summary>
    /// One evolution (form) of a hero.
    /// </summary>
    public class CharacterEvolution
    {
        public int NameId;
        /// <summary>Plain name, used in analytics.</summary>
        public string Name;
        /// <summary>Hero level needed to evolve into this form.</summary>
        public int RequiredLevel;
        /// <summary>Gold to evolve into this form.</summary>
        public int Cost;
        /// <summary>Item slots a hero of this form has.</summary>
        public int ItemSlots;
    }

    /// <summary>
    /// A skin package of a hero and its price.
    /// </summary>
    public class CharacterSkin
    {
        public int SkinId;
        public int Cost;
        public CurrencyTypes CurrencyType;
    }
}
