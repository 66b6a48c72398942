using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Short notice at the top of the screen that closes itself after a moment. While a popup alert or
/// another notice is up, notices wait in delayedMessages and are shown one after another.
/// </summary>
public class ModalPushAlert : UI_Menu
{
	public class PushMessage
	{
		public string Text;
		public string SubText;
	}

	// Singleton
	public static ModalPushAlert ActiveInstance = null;

	/// <summary>Notices waiting for the screen, oldest first.</summary>
	public static List<PushMessage> delayedMessages = new List<PushMessage>();

	// Components
	public LocalizedText Text;
	public LocalizedText SubText;

	/// <summary>Seconds a notice stays readable.</summary>
	const float displayTime = 2f;

	static PushMessage pendingMessage;
	static bool waitingForScreen = false;

	#region " Methods"

	// external methods
	/// <summary>Every caller passes icon 0 (none), so the icon is not kept.</summary>
	public static void ShowAlert(string text, string subText = "", int iconId = 0)
	{
		PushMessage message = new PushMessage { Text = text, SubText = subText };

		if (!CanShowNow() || delayedMessages.Count > 0)
		{
			delayedMessages.Add(message);
			WaitForScreen();
			return;
		}

		pendingMessage = message;
		Display("ModalPushAlert", true);
	}

	/// <summary>
	/// A notice waits while a popup alert or another notice is on screen.
	/// </summary>
	static bool CanShowNow()
	{
		return DisplayUtils.CanDisplayModal() && ActiveInstance == null;
	}

	static void WaitForScreen()
	{
		if (waitingForScreen)
			return;

		waitingForScreen = true;
		AlertManager.RegisterConditionalEvent(CanShowNow, ShowDelayed);
	}

	static void ShowDelayed(object obj)
	{
		waitingForScreen = false;

		// The list may have been cleared (account reset) while waiting.
		if (delayedMessages.Count == 0)
			return;

		pendingMessage = delayedMessages[0];
		delayedMessages.RemoveAt(0);

		Display("ModalPushAlert", true);

		if (delayedMessages.Count > 0)
			WaitForScreen();
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;

		PushMessage message = pendingMessage;
		pendingMessage = null;

		Text.SetText(message.Text);
		SubText.SetText(message.SubText);

		Debug.Log("ModalPushAlert : " + Text.text);

		StartCoroutine(DisplaySequence());
	}

	IEnumerator DisplaySequence()
	{
		yield return new WaitForSeconds(displayTime);

		Close();
	}

	#endregion
}
