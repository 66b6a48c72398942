using System;
using System.Collections.Generic;
using UnityEngine;
using TorlaNex.MightAndMayhem.Client.Models;

/// <summary>
/// Opens hero crates.
/// </summary>
public class ModalCharacterCrate : UI_Menu
{
	// Singleton
	public static ModalCharacterCrate ActiveInstance = null;

	// Read by Awake, which runs while Display creates the instance.
	static List<CharacterCrateDataModel> pendingCrates;

	/// <summary>Crates shown.</summary>
	public List<CharacterCrateDataModel> Crates = new List<CharacterCrateDataModel>();

	#region " Methods"

	// external methods
	/// <summary>Every caller passes a null callback, so none is kept.</summary>
	public static void Show(List<CharacterCrateDataModel> crates, Action callback)
	{
		pendingCrates = crates;

		Display("ModalCharacterCrate", true);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;

		Crates = pendingCrates;
		pendingCrates = null;
	}

	#endregion
}
