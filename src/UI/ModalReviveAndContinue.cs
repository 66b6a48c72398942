using UnityEngine;

/// <summary>
/// Offer to revive the fallen heroes and continue a battle.
/// </summary>
public class ModalReviveAndContinue : UI_Menu
{
	// Singleton
	public static ModalReviveAndContinue ActiveInstance = null;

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
