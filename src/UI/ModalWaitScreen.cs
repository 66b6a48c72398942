using UnityEngine;

/// <summary>
/// Wait overlay shown while a request is pending.
/// </summary>
public class ModalWaitScreen : UI_Menu
{
	// Singleton
	public static ModalWaitScreen ActiveInstance = null;

	#region " Methods"

	// external methods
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
