using UnityEngine;

/// <summary>
/// Results screen of a finished Campaign battle; the results are in BattleSystem.CurrentBattle.
/// </summary>
public class BattleResults_Campaign : UI_Menu
{
	// Singleton
	public static BattleResults_Campaign ActiveInstance = null;

	#region " Methods"

	// external methods
	public static void Show()
	{
		if (ActiveInstance != null)
			return;

		Display("BattleResults_Campaign", false);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;
	}

	#endregion
}
