using UnityEngine;

/// <summary>
/// Loading screen shown while a battle loads.
/// </summary>
public class BattleLoadingScreen : UI_Menu
{
	// Singleton
	public static BattleLoadingScreen ActiveInstance = null;

	#region " Methods"

	// external methods
	/// <summary>Closes the loading screen (the flag asks for no closing animation).</summary>
	public static void Hide(bool immediate)
	{
		if (ActiveInstance == null)
			return;

		ActiveInstance.Close();
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;
	}

	#endregion
}
