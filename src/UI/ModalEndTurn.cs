using UnityEngine;

/// <summary>
/// End-turn confirmation of a battle.
/// </summary>
public class ModalEndTurn : UI_Menu
{
	// Singleton
	public static ModalEndTurn ActiveInstance = null;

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
