using UnityEngine;
using TorlaNex.MightAndMayhem.Client.Models;

/// <summary>
/// Duel screen, opened when a duel request has been accepted.
/// </summary>
public class DuelMenu : UI_Menu
{
	// Singleton
	public static DuelMenu ActiveInstance = null;

	/// <summary>The accepted duel this screen is for.</summary>
	public static DuelRequestModel DuelDetails = null;

	#region " Methods"

	// external methods
	public static void Show(DuelRequestModel duelDetails)
	{
		DuelDetails = duelDetails;

		if (ActiveInstance != null)
			return;

		Display("DuelMenu", false);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;
	}

	#endregion
}
