using System;
using UnityEngine;

/// <summary>
/// Plays speaker blocks in order, one line per tap; after the last line of the last block it
/// closes and runs the callback.
/// </summary>
public class ModalCharacterDialogue : UI_Menu
{
	// Singleton
	public static ModalCharacterDialogue ActiveInstance = null;

	// Components
	public LocalizedText Speaker;
	public LocalizedText Text;

	// Read by Awake, which runs while Display creates the instance.
	static CharacterDialogue[] pendingDialogue;
	static Action pendingCallback;

	CharacterDialogue[] dialogue;
	Action callback;
	int blockIndex = 0;
	int lineIndex = 0;
	bool isFinished = false;

	#region " Methods"

	// external methods
	public static void Show(CharacterDialogue[] dialogue, Action callback, bool keepAbove = false)
	{
		pendingDialogue = dialogue;
		pendingCallback = callback;

		Display("ModalCharacterDialogue", keepAbove);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;

		dialogue = pendingDialogue;
		callback = pendingCallback;
		pendingDialogue = null;
		pendingCallback = null;

		blockIndex = 0;
		lineIndex = 0;
		isFinished = false;

		ShowLine();
	}

	void ShowLine()
	{
		CharacterDialogue block = dialogue[blockIndex];
		Speaker.SetText(block.Character.ToString());
		Text.SetText(block.Lines[lineIndex]);

		Debug.LogFormat("ModalCharacterDialogue : {0} ({1}): {2}", block.Character, block.Alignment, Text.text);
	}

	void Finish()
	{
		isFinished = true;

		Close();

		if (callback != null)
			callback();
	}

	/// <summary>
	/// Advances to the next line, then to the next speaker block; past the last line the dialogue
	/// ends.
	/// </summary>
	public void OnTapped()
	{
		if (isFinished)
			return;

		lineIndex++;
		if (lineIndex >= dialogue[blockIndex].Lines.Length)
		{
			blockIndex++;
			lineIndex = 0;
		}

		if (blockIndex >= dialogue.Length)
		{
			Finish();
			return;
		}

		ShowLine();
	}

	#endregion
}
