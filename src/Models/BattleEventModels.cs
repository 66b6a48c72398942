namespace TorlaNex.MightAndMayhem.Client.Models.BattleSystem
{
    /// <summary>
    /// What happened in a battle event. Emotes and a remote player's connection changes are
    /// handled at once; every other event goes through the battle's ordered queue.
    /// </summary>
    public enum BattleEventTypes
    {
        None,
        BattleEmoteDisplayed,
        RemoteDisconnected,
        RemoteReconnected
    }

    /// <summary>
    /// One event of a running battle, sent by the account SourceAccount.
    /// </summary>
    public class BattleEvent
    {
        public BattleEventTypes EventType;
        public int SourceAccount;
    }
}
