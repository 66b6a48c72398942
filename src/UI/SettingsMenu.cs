using UnityEngine;

/// <summary>
/// Settings screen; the credits screen returns to it when closed.
/// </summary>
public class SettingsMenu : UI_Menu
{
	// Singleton
	public static SettingsMenu ActiveInstance = null;

	#region " Methods"

	// external methods
	public static void Show()
	{
		if (ActiveInstance != null)
			return;

		Display("SettingsMenu", false);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;
	}

	#endregion
}
