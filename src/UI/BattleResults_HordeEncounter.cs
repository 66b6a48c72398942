using UnityEngine;

/// <summary>
/// Results screen of a finished HordeEncounter battle; the results are in BattleSystem.CurrentBattle.
/// </summary>
public class BattleResults_HordeEncounter : UI_Menu
{
	// Singleton
	public static BattleResults_HordeEncounter ActiveInstance = null;

	#region " Methods"

	// external methods
	public static void Show()
	{
		if (ActiveInstance != null)
			return;

		Display("BattleResults_HordeEncounter", false);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;
	}

	#endregion
}
