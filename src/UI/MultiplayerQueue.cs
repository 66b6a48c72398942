using UnityEngine;

/// <summary>
/// Matchmaking queue screen.
/// </summary>
public class MultiplayerQueue : UI_Menu
{
	// Singleton
	public static MultiplayerQueue ActiveInstance = null;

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
