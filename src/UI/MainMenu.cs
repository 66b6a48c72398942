using UnityEngine;

/// <summary>
/// Main menu of the game, shown after the account has loaded and when a flow returns to it.
/// </summary>
public class MainMenu : UI_Menu
{
	// Singleton
	public static MainMenu ActiveInstance = null;

	#region " Methods"

	// external methods
	public static void Show()
	{
		if (ActiveInstance != null)
			return;

		Display("MainMenu", false);
	}

	public static void Hide()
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
