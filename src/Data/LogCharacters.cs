namespace TorlaNex.MightAndMayhem.Client.Data
{
    /// <summary>
    /// Glyphs put into texts in place of a currency's name.
    /// </summary>
    public static class LogCharacters
    {
        public const string Gem = "\U0001F48E";
        public const string Orb = "\U0001F52E";
        public const string Trophy = "\U0001F3C6";
    }
}
