namespace TorlaNex.MightAndMayhem.Client.Models
{
    /// <summary>
    /// Currencies an account holds and pays with.
    /// </summary>
    public enum CurrencyTypes
    {
        Gold,
        Gems,
        Orbs,
        Dust,
        Tokens
    }

    /// <summary>
    /// Hero crates. The server takes the crate as its int value (RequestPurchaseCharacterCrate),
    /// so the numbering is part of the wire form.
    /// </summary>
    public enum CharacterCrateTypes
    {
        None,
        StandardCrate,
        PremiumCrate,
        EliteCrate
    }

    /// <summary>
    /// What the campaign map shows (Account.CurrentMapMode).
    /// </summary>
    public enum MapModes
    {
        WORLD,
        ZONE,
        RAID
    }
}

namespace TorlaNex.MightAndMayhem.Client.Data
{
    /// <summary>
    /// Item crates sold in the shop.
    /// </summary>
    public enum ItemCrateTypes
    {
        Standard,
        Premium
    }
}
