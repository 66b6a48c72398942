using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the heroes just unlocked; closing it runs the callback.
/// </summary>
public class ModalUnlockedCharacters : UI_Menu
{
	// Singleton
	public static ModalUnlockedCharacters ActiveInstance = null;

	// Read by Awake, which runs while Display creates the instance.
	static List<int> pendingCharacterIds;
	static Action pendingCallback;

	/// <summary>Ids of the heroes shown.</summary>
	public List<int> CharacterIds = new List<int>();
	Action callback;

	#region " Methods"

	// external methods
	public static void Show(List<int> characterIds, Action callback)
	{
		pendingCharacterIds = characterIds;
		pendingCallback = callback;

		Display("ModalUnlockedCharacters", true);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;

		CharacterIds = pendingCharacterIds ?? new List<int>();
		callback = pendingCallback;
		pendingCharacterIds = null;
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
