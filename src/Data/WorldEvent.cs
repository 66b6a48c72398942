using System;

namespace TorlaNex.MightAndMayhem.Client.Data
{
    /// <summary>
    /// A world event of the metadata and when it runs.
    /// </summary>
    public class WorldEvent
    {
        public int TitleId;
        public DateTime StartDate;
        public DateTime EndDate;
    }
}
