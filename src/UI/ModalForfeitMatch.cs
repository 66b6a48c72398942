using UnityEngine;

/// <summary>
/// Forfeit confirmation of a battle.
/// </summary>
public class ModalForfeitMatch : UI_Menu
{
	// Singleton
	public static ModalForfeitMatch ActiveInstance = null;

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
