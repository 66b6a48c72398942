using System;
using UnityEngine;
using TorlaNex.AppUtilities;
using TorlaNex.MightAndMayhem.Client.Models;

/// <summary>
/// Offers the gems missing for a purchase. Buying goes to the store: a paid order runs the
/// success callback, an unpaid one the failed callback; closing the offer runs the canceled one.
/// </summary>
public class ModalGemOffer : UI_Menu
{
	// Singleton
	public static ModalGemOffer ActiveInstance = null;

	// Components
	public LocalizedText Title;
	public LocalizedText Amount;

	// Read by Awake, which runs while Display creates the instance.
	static int pendingCost;
	static Action<OrderStatus> pendingSuccess;
	static Action<int> pendingFailed;
	static Action pendingCanceled;

	/// <summary>Gems still needed: the cost less the gems the player has.</summary>
	public int MissingGems = 0;

	Action<OrderStatus> success;
	Action<int> failed;
	Action canceled;
	bool isReady = true;

	#region " Methods"

	// external methods
	public static void Show(int gems)
	{
		Show(gems, null, null, null);
	}

	public static void Show(int gems, Action<OrderStatus> success, Action<int> failed, Action canceled)
	{
		if (ActiveInstance != null)
			return;

		pendingCost = gems;
		pendingSuccess = success;
		pendingFailed = failed;
		pendingCanceled = canceled;

		Display("ModalGemOffer", true);
	}

	// Base methods
	protected override void Awake()
	{
		base.Awake();

		ActiveInstance = this;

		MissingGems = Math.Max(0, pendingCost - Account.Gems);
		success = pendingSuccess;
		failed = pendingFailed;
		canceled = pendingCanceled;

		pendingSuccess = null;
		pendingFailed = null;
		pendingCanceled = null;

		isReady = true;

		Title.SetText(Localization.GetString(Localization.CommonStrings.NotEnoughX, DisplayUtils.GetCurrencyIcon(CurrencyTypes.Gems)));
		Amount.SetText("{0} {1}", MissingGems, DisplayUtils.GetCurrencyIcon(CurrencyTypes.Gems));

		Debug.LogFormat("ModalGemOffer : {0} gems missing", MissingGems);
	}

	/// <summary>Buys the missing gems from the store.</summary>
	public void OnBuyTapped()
	{
		if (!isReady)
			return;

		isReady = false;

		StoreClient.Purchase(string.Format("gems_{0}", MissingGems), OnPurchaseSucceeded, OnPurchaseFailed);
	}

	public void OnCloseTapped()
	{
		if (!isReady)
			return;

		isReady = false;

		CloseOffer();

		if (canceled != null)
			canceled();
	}

	void OnPurchaseSucceeded(OrderStatus order)
	{
		CloseOffer();

		if (success != null)
			success(order);
	}

	void OnPurchaseFailed(int code)
	{
		CloseOffer();

		if (failed != null)
			failed(code);
	}

	void CloseOffer()
	{
		// Cleared first, so a callback may open a new offer at once.
		ActiveInstance = null;
		Close();
	}

	#endregion
}
