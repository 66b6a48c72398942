using UnityEngine;

/// <summary>
/// Shown when the game servers are offline for maintenance.
/// </summary>
public class ModalSystemMaintenance : UI_Menu
{
	// Singleton
	public static ModalSystemMaintenance ActiveInstance = null;

	#region " Methods"

	// external methods
	public static void Show()
	{
		if (ActiveInstance != null)
			return;

		Display("ModalSystemMaintenance", false);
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
