using UnityEngine;

/// <summary>
/// Results screen of a finished Sandbox battle; the results are in BattleSystem.CurrentBattle.
/// </summary>
public class BattleResults_Sandbox : UI_Menu
{
	// Singleton
	public static BattleResults_Sandbox ActiveInstance = null;

	#region " Methods"

	// external methods
	public static void Show()
	{
		if (ActiveInstance != null)
			return;

		Display("BattleResults_Sandbox", false);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;
	}

	#endregion
}
