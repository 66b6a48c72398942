using UnityEngine;

/// <summary>
/// Results screen of a finished Arena battle; the results are in BattleSystem.CurrentBattle.
/// </summary>
public class BattleResults_Arena : UI_Menu
{
	// Singleton
	public static BattleResults_Arena ActiveInstance = null;

	#region " Methods"

	// external methods
	public static void Show()
	{
		if (ActiveInstance != null)
			return;

		Display("BattleResults_Arena", false);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;
	}

	#endregion
}
