using System;
using System.Collections.Generic;
using UnityEngine;
using TorlaNex.MightAndMayhem.Client.Models;

/// <summary>
/// Opens hero crates; closing it runs the callback.
/// </summary>
public class ModalCharacterCrate : UI_Menu
{
	// Singleton
	public static ModalCharacterCrate ActiveInstance = null;

	// Read by Awake, which runs while Display creates the instance.
	static List<CharacterCrateDataModel> pendingCrates;
	static Action pendingCallback;

	/// <summary>Crates shown.</summary>
	public List<CharacterCrateDataModel> Crates = new List<CharacterCrateDataModel>();
	Action callback;

	#region " Methods"

	// external methods
	public static void Show(List<CharacterCrateDataModel> crates, Action callback)
	{
		pendingCrates = crates;
		pendingCallback = callback;

		Display("ModalCharacterCrate", true);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;

		Crates = pendingCrates ?? new List<CharacterCrateDataModel>();
		callback = pendingCallback;
		pendingCrates = null;
		pendingCallback = null;
	}

	public void OnCloseTapped()
	{
		Close();

		if (callback != null)
			callback();
	}

	#endregion
}
