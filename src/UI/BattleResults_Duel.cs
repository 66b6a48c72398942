using UnityEngine;

/// <summary>
/// Results screen of a finished Duel battle; the results are in BattleSystem.CurrentBattle.
/// </summary>
public class BattleResults_Duel : UI_Menu
{
	// Singleton
	public static BattleResults_Duel ActiveInstance = null;

	#region " Methods"

	// external methods
	public static void Show()
	{
		if (ActiveInstance != null)
			return;

		Display("BattleResults_Duel", false);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;
	}

	#endregion
}
