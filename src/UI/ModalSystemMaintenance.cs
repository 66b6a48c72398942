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

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;
	}

	#endregion
}
