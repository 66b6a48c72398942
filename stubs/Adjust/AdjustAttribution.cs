// Stand-in for the Adjust SDK's attribution data (com.adjust.sdk.AdjustAttribution): where an
// install came from, as the SDK hands it to the game.
namespace com.adjust.sdk
{
    public class AdjustAttribution
    {
        public string adgroup;
        public string adid;
        public string campaign;
        public string clickLabel;
        public string creative;
        public string network;
        public string trackerName;
        public string trackerToken;
    }
}
