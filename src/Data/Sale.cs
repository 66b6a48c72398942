using System;

namespace TorlaNex.MightAndMayhem.Client.Data
{
    /// <summary>
    /// What a sale discounts.
    /// </summary>
    public enum SaleTypes
    {
        FastChampions,
        FinishInstantly,
        HeroEvolution,
        HeroSkin,
        HeroSkinSpecial,
        StandardCharacterCrate,
        GoldUpgrade,
        GemUnequip,
        GemShopRefreshCommon,
        GemShopRefreshRare
    }

    /// <summary>
    /// A sale of the metadata: a discount on one kind of cost between two dates.
    /// </summary>
    public class Sale
    {
        public SaleTypes SaleType;
        /// <summary>What the sale is limited to (e.g. a skin id); 0 for the whole sale type.</summary>
        public int TargetId;
        public DateTime StartDate;
        public DateTime EndDate;
        public int TitleId;
        public int DescriptionId;
        /// <summary>Discount in percent.</summary>
        public int Discount;
    }
}
