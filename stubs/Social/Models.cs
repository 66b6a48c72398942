// Stand-in for the maker's social library models (TorlaNex.Social.Models): chat and mail messages
// and friends, as the social server sends them.
using System;

namespace TorlaNex.Social.Models
{
    public enum FriendshipTypes
    {
        None,
        Friend,
        RSVP,
        Blocked
    }

    public class ChatMessage
    {
        public int SenderAccountID { get; set; }
        public string Message { get; set; }
    }

    public class GameMessage
    {
        public Guid MessageGuid { get; set; }
        public string Subject { get; set; }
        public bool IsRead { get; set; }
    }

    public class FriendStats
    {
        public int BattleFlagID { get; set; }
        public int Trophies { get; set; }
    }

    public class FriendData
    {
        public int AccountID { get; set; }
        public string DisplayName { get; set; }
        public int DisplayNameLanguageId { get; set; }
        public FriendshipTypes FriendshipType { get; set; }
        public FriendStats Stats { get; set; }
    }
}
