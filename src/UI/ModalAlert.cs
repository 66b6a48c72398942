using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The option form of ShowAlert lives here, so that ModalAlert.ShowAlert(title, text, null) picks
/// the single-callback form declared on ModalAlert.
/// </summary>
public abstract class ModalAlertBase : UI_Menu
{
	/// <summary>
	/// Shows an alert with one button per option (label -> action, in insertion order); a null action
	/// only closes the alert.
	/// </summary>
	public static void ShowAlert(string title, string text, Dictionary<string, Action> options)
	{
		ModalAlert.Open(title, text, options);
	}
}

/// <summary>
/// Alert with a title, a text and its options. Tapping an option closes the alert and runs the
/// option's action.
/// </summary>
public class ModalAlert : ModalAlertBase
{
	// Singleton (the alert shown last)
	public static ModalAlert ActiveInstance = null;

	// Components
	public LocalizedText Title;
	public LocalizedText Description;

	// Read by Awake, which runs while Display creates the instance.
	static string pendingTitle;
	static string pendingText;
	static Dictionary<string, Action> pendingOptions;

	/// <summary>Options of this alert, label -> action.</summary>
	public Dictionary<string, Action> Options = new Dictionary<string, Action>();

	bool isClosing = false;

	#region " Methods"

	// external methods
	public static void ShowAlert(string title, string text)
	{
		ShowAlert(title, text, (Action)null);
	}

	/// <summary>
	/// Shows an alert with a single OK button that runs <paramref name="callback"/> (may be null).
	/// </summary>
	public static void ShowAlert(string title, string text, Action callback)
	{
		Dictionary<string, Action> options = new Dictionary<string, Action>();
		options.Add(Localization.GetString(Localization.CommonStrings.Ok), callback);

		Open(title, text, options);
	}

	internal static void Open(string title, string text, Dictionary<string, Action> options)
	{
		pendingTitle = title;
		pendingText = text;
		pendingOptions = options;

		Display("ModalAlert", true);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;

		Title.SetText(pendingTitle);
		Description.SetText(pendingText);
		Options = new Dictionary<string, Action>(pendingOptions);

		pendingTitle = null;
		pendingText = null;
		pendingOptions = null;

		Debug.LogFormat("ModalAlert : {0} - {1} [{2}]", Title.text, Description.text, string.Join(" | ", Options.Keys));
	}

	/// <summary>
	/// Taps the option with this label: the alert closes and the option's action runs.
	/// </summary>
	public void OnOptionTapped(string label)
	{
		if (isClosing)
			return;

		Action action;
		if (!Options.TryGetValue(label, out action))
			return;

		// Only one option is taken per alert.
		isClosing = true;

		Close();

		if (action != null)
			action();
	}

	#endregion
}
