using UnityEngine;

/// <summary>
/// Results screen of a finished BossEncounter battle; the results are in BattleSystem.CurrentBattle.
/// </summary>
public class BattleResults_BossEncounter : UI_Menu
{
	// Singleton
	public static BattleResults_BossEncounter ActiveInstance = null;

	#region " Methods"

	// external methods
	public static void Show()
	{
		if (ActiveInstance != null)
			return;

		Display("BattleResults_BossEncounter", false);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;
	}

	#endregion
}
