using UnityEngine;

/// <summary>
/// A UI text set from a string id or from a format and its arguments.
/// </summary>
public class LocalizedText : MonoBehaviour
{
	public string text = string.Empty;
	public float alpha = 1f;

	#region " Methods"

	public void SetText(int id)
	{
		text = Localization.GetString(id);
	}

	public void SetText(string format, params object[] args)
	{
		if (args == null || args.Length == 0)
		{
			text = format;
			return;
		}

		text = string.Format(format, args);
	}

	#endregion
}
