using System.Collections.Generic;
using TorlaNex.MightAndMayhem.Client.Models.BattleSystem;

/// <summary>
/// The battle the client is in, as the server last sent it, and the boosts this client used
/// during it.
/// </summary>
public static class BattleSystem
{
	public static BattleState CurrentBattle;

	/// <summary>
	/// Boosts already taken from the account during the battle; the battle results skip them so
	/// each boost is consumed once.
	/// </summary>
	public static List<int> BoostsConsumedLocally = new List<int>();
}
