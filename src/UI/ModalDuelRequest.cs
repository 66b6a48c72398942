/*
 * Shows an incoming duel request as a modal menu. Show always stores the request, then opens the
 * menu only when no instance has registered itself in Awake; Hide closes the registered instance,
 * if any.
 */
using UnityEngine;
using TorlaNex.MightAndMayhem.Client.Models;

/// <summary>
/// Incoming duel request.
/// </summary>
public class ModalDuelRequest : UI_Menu
{
	// Singleton
	public static ModalDuelRequest ActiveInstance = null;

	/// <summary>The request shown.</summary>
	public static DuelRequestModel Request = null;

	#region " Methods"

	// external methods
	public static void Show(DuelRequestModel request)
	{
		// Stored before the instance check, so a new request replaces the old one even while the
		// modal is already open.
		Request = request;

		if (ActiveInstance != null)
			return;

		Display("ModalDuelRequest", true);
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
