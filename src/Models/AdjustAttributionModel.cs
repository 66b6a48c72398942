namespace TorlaNex.MightAndMayhem.Client.Models
{
    /// <summary>
    /// Install attribution reported by Adjust, sent to the server with the account id.
    /// </summary>
    public class AdjustAttributionModel
    {
        public string AdGroup;
        public string AdId;
        public string Campaign;
        public string ClickLabel;
        public string Creative;
        public string Network;
        public string TrackerName;
        public string TrackerToken;
        public int UserId;
    }
}
