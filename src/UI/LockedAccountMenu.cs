using UnityEngine;

/// <summary>
/// Shown when the account server reports the account as locked.
/// </summary>
public class LockedAccountMenu : UI_Menu
{
	// Singleton
	public static LockedAccountMenu ActiveInstance = null;

	#region " Methods"

	// external methods
	public static void Show()
	{
		if (ActiveInstance != null)
			return;

		Display("LockedAccountMenu", false);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;
	}

	#endregion
}
