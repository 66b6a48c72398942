using UnityEngine;

/// <summary>
/// Results screen of a finished WorldEvent battle; the results are in BattleSystem.CurrentBattle.
/// </summary>
public class BattleResults_WorldEvent : UI_Menu
{
	// Singleton
	public static BattleResults_WorldEvent ActiveInstance = null;

	#region " Methods"

	// external methods
	public static void Show()
	{
		if (ActiveInstance != null)
			return;

		Display("BattleResults_WorldEvent", false);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;
	}

	#endregion
}
