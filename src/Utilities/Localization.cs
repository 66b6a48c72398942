using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

/// <summary>
/// Text lookup for the UI. The table in Resources/Localization.json holds the common strings;
/// a numeric string id without text comes back as the id and its arguments.
/// </summary>
public static class Localization
{
	/// <summary>
	/// Strings every screen shares, looked up by name in the table.
	/// </summary>
	public enum CommonStrings
	{
		Ok,
		Yes,
		No,
		Cancel,
		Confirm,
		Are_you_sure,
		ConfirmDestroyHero,
		MaxLevelReached,
		MaxUpgradeReached,
		NotEnoughX
	}

	const string tableFile = "Localization.json";

	static Dictionary<string, string> commonTable = null;

	/// <summary>Language id the texts are shown in.</summary>
	public static int CurrentLanguage { get; private set; }

	#region " Methods"

	public static void SetLanguage(int languageId)
	{
		CurrentLanguage = languageId;
	}

	/// <summary>
	/// Text of a numeric string id formatted with args. Numeric ids have no text in the table, so the
	/// id and its arguments are returned, e.g. "2411 (5, Gems)".
	/// </summary>
	public static string GetString(int id, params object[] args)
	{
		if (args == null || args.Length == 0)
			return id.ToString();

		return string.Format("{0} ({1})", id, string.Join(", ", args));
	}

	/// <summary>
	/// Text of a common string formatted with args; a missing entry gives its name.
	/// </summary>
	public static string GetString(CommonStrings id, params object[] args)
	{
		string text;
		if (!Table.TryGetValue(id.ToString(), out text))
			return id.ToString();

		if (args == null || args.Length == 0)
			return text;

		return string.Format(text, args);
	}

	static Dictionary<string, string> Table
	{
		get
		{
			if (commonTable == null)
				commonTable = LoadTable();

			return commonTable;
		}
	}

	static Dictionary<string, string> LoadTable()
	{
		string path = Path.Combine(AppContext.BaseDirectory, "Resources", tableFile);
		var file = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(path));
		return file["CommonStrings"];
	}

	#endregion
}
