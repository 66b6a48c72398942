/*
 * Lets battle code notify screens: each method raises its matching event, passing its argument
 * through, and the null check makes a call with no subscribers do nothing instead of throwing
 * NullReferenceException.
 */
using System;
using TorlaNex.MightAndMayhem.Client.Models.BattleSystem;

/// <summary>
/// Notices about the running battle for the battle screens: each method raises its event.
/// </summary>
public static class BattleEvents
{
	public static event Action OnBattleResultsReceived;
	/// <summary>
	/// The int is the account id the raising method received.
	/// </summary>
	public static event Action<int> OnPlayerDisconnected;
	public static event Action<int> OnPlayerReconnected;
	public static event Action<BattleEvent> OnEmoteReceived;

	public static void BattleResultsReceived()
	{
		if (OnBattleResultsReceived != null) {
			OnBattleResultsReceived();
		}
	}

	public static void PlayerDisconnected(int accountId)
	{
		if (OnPlayerDisconnected != null) {
			OnPlayerDisconnected(accountId);
		}
	}

	public static void PlayerReconnected(int accountId)
	{
		if (OnPlayerReconnected != null) {
			OnPlayerReconnected(accountId);
		}
	}

	public static void EmoteReceived(BattleEvent bEvent)
	{
		if (OnEmoteReceived != null) {
			OnEmoteReceived(bEvent);
		}
	}
}
