using System;
using System.Collections.Generic;
using UnityEngine;
using TorlaNex.MightAndMayhem.Client.Models;

/// <summary>
/// Hero roster screen.
/// </summary>
public class BarracksMenu : UI_Menu
{
	// Singleton
	public static BarracksMenu ActiveInstance = null;

	/// <summary>Hero the barracks selects when it opens next (the last hero changed).</summary>
	public static Guid DefaultCharacterTarget = Guid.Empty;

	#region " Methods"

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;
	}

	/// <summary>
	/// A hero crate opened by the server while the barracks is up is shown over it.
	/// </summary>
	public void RemoteOpenCharacterCrate(CharacterCrateDataModel crate)
	{
		ModalCharacterCrate.Show(new List<CharacterCrateDataModel>() { crate }, null);
	}

	#endregion
}
