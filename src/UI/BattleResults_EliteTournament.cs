using UnityEngine;

/// <summary>
/// Results screen of a finished EliteTournament battle; the results are in BattleSystem.CurrentBattle.
/// </summary>
public class BattleResults_EliteTournament : UI_Menu
{
	// Singleton
	public static BattleResults_EliteTournament ActiveInstance = null;

	#region " Methods"

	// external methods
	public static void Show()
	{
		if (ActiveInstance != null)
			return;

		Display("BattleResults_EliteTournament", false);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;
	}

	#endregion
}
