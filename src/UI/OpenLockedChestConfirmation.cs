using UnityEngine;

/// <summary>
/// Asks before opening the locked map chest with gems; confirming opens it through the account.
/// </summary>
public class OpenLockedChestConfirmation : UI_Menu
{
	// Singleton
	public static OpenLockedChestConfirmation ActiveInstance = null;

	bool isReady = true;

	#region " Methods"

	// external methods
	public static void Show()
	{
		if (ActiveInstance != null)
			return;

		Display("OpenLockedChestConfirmation", true);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;

		isReady = true;
	}

	public void OnConfirmTapped()
	{
		if (!isReady)
			return;

		isReady = false;

		// Cleared first: a gem purchase made during the confirm shows this screen again.
		ActiveInstance = null;
		Close();

		Account.ConfirmOpeningLockedChest();
	}

	#endregion
}
