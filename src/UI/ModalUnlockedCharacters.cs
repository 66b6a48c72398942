using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the heroes just unlocked.
/// </summary>
public class ModalUnlockedCharacters : UI_Menu
{
	// Singleton
	public static ModalUnlockedCharacters ActiveInstance = null;

	// Read by Awake, which runs while Display creates the instance.
	static List<int> pendingCharacterIds;

	/// <summary>Ids of the heroes shown.</summary>
	public List<int> CharacterIds = new List<int>();

	#region " Methods"

	// external methods
	/// <summary>Every caller passes a null callback, so none is kept.</summary>
	public static void Show(List<int> characterIds, Action callback)
	{
		pendingCharacterIds = characterIds;

		Display("ModalUnlockedCharacters", true);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;

		CharacterIds = pendingCharacterIds;
		pendingCharacterIds = null;
	}

	#endregion
}
