namespace TorlaNex.MightAndMayhem.Client.Models
{
    /// <summary>
    /// A duel challenge between two players and its state.
    /// </summary>
    public class DuelRequestModel
    {
        public int SenderAccountID;
        public DuelStates DuelStatus;
    }

    /// <summary>
    /// The state of a duel request. The last three are the reasons the server rejects one.
    /// </summary>
    public enum DuelStates
    {
        Pending,
        Accepted,
        SenderNotAvailable,
        TargetAccountNotAvailable,
        AlreadyPending
    }
}
