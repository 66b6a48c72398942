using UnityEngine;
using UnityEngine.UI;
using TorlaNex.MightAndMayhem.Client.Models;

/// <summary>
/// Small helpers the screens share: modal gating, currency icons, links and opacity.
/// </summary>
public static class DisplayUtils
{
	/// <summary>
	/// True while a popup alert (the daily quest progress popup) is on screen; other popups wait
	/// until it is cleared.
	/// </summary>
	public static bool PopupAlertActive = false;

	#region " Methods"

	public static bool CanDisplayModal()
	{
		return !PopupAlertActive;
	}

	/// <summary>
	/// Rich-text icon of a currency, drawn from the sprite named after the currency.
	/// </summary>
	public static string GetCurrencyIcon(CurrencyTypes type)
	{
		return string.Format("<sprite name=\"{0}\">", type);
	}

	public static void OpenURL(string url)
	{
		Application.OpenURL(url);
	}

	public static void SetAlpha(Image image, float alpha)
	{
		Color color = image.color;
		color.a = alpha;
		image.color = color;
	}

	/// <summary>
	/// Sets the opacity of every image and text of a UI object and its children.
	/// </summary>
	public static void SetUIObjectOpacity(GameObject obj, float alpha)
	{
		foreach (Image image in obj.GetComponentsInChildren<Image>())
		{
			SetAlpha(image, alpha);
		}

		foreach (LocalizedText text in obj.GetComponentsInChildren<LocalizedText>())
		{
			text.alpha = alpha;
		}
	}

	#endregion
}
