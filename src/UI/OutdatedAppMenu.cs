using UnityEngine;

/// <summary>
/// Shown when the server expects a newer client version.
/// </summary>
public class OutdatedAppMenu : UI_Menu
{
	// Singleton
	public static OutdatedAppMenu ActiveInstance = null;

	#region " Methods"

	// external methods
	public static void Show()
	{
		if (ActiveInstance != null)
			return;

		Display("OutdatedAppMenu", false);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;
	}

	#endregion
}
