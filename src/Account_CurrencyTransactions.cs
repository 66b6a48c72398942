/*
 * Exposes the account's four currencies as static properties that write the stored value and raise
 * a matching change event, and keeps those values in step with pushes from GameOperations. Each
 * push handler compares the new value with the current one, shows an alert for a gain, stores the
 * value and raises the same event the setter would. Init_CurrencyTransactions subscribes the
 * handlers and Reset_CurrencyTransactions removes them. They should run in pairs, because a second
 * Init without a Reset adds each handler twice.
 */
using TorlaNex.MightAndMayhem.Client.Data;
using System;
using UnityEngine;

public partial class Account
{
	#region Transactions

	public static event Action GoldModified;
    public static event Action OrbsModified;
    public static event Action GemsModified;
		public static event Action DustModified;

	/// <summary>
	/// The setter raises GoldModified even when the value is unchanged, so listeners can be called
	/// with no difference.
	/// </summary>
	public static int Gold
	{
		get
		{
			return account.Gold;
		}

		set
		{
			account.Gold = value;

			if (GoldModified != null)
			{
				GoldModified.Invoke ();
			}
		}
	}

	public static int Orbs
	{
        get
        {
            return account.Orbs;
        }

		set
		{
            account.Orbs = value;

            if (OrbsModified != null)
            {
                OrbsModified.Invoke();
            }
        }
	}

	public static int Gems
	{
        get
        {
            return account.Gems;
        }

		set
		{
			account.Gems = value;

			if (GemsModified != null)
			{
				GemsModified.Invoke ();
			}
		}
	}

		public static int Dust
		{
			get
			{
				return account.Dust;
			}

			set
			{
				account.Dust = value;

				if (DustModified != null)
				{
					DustModified.Invoke ();
				}
			}
		}

	private void OnGemsModified (int newValue)
	{
		// Only a gain is announced. With Gems at 100, a push of 150 gives an alert for 50, while a
		// push of 80 just stores 80 with no alert.
		if (Gems < newValue) 
			ModalPushAlert.ShowAlert (Localization.GetString(2411, newValue - Gems, DisplayUtils.GetCurrencyIcon(TorlaNex.MightAndMayhem.Client.Models.CurrencyTypes.Gems)));

		// The value is written past the Gems setter, so GemsModified is raised once, below.
		account.Gems = newValue;

		if (GemsModified != null)
		{
			GemsModified.Invoke ();
		}
	}

	private void OnGoldModified (int newValue)
	{
		if (Gold < newValue) 
            ModalPushAlert.ShowAlert (Localization.GetString(2411, newValue - Gold, DisplayUtils.GetCurrencyIcon(TorlaNex.MightAndMayhem.Client.Models.CurrencyTypes.Gold)));

		account.Gold = newValue;

		if (GoldModified != null)
		{
			GoldModified.Invoke ();
		}
	}

    private void OnOrbsModified(int newValue)
    {
        if (Orbs < newValue)
            ModalPushAlert.ShowAlert(Localization.GetString(2411, newValue - Orbs, DisplayUtils.GetCurrencyIcon(TorlaNex.MightAndMayhem.Client.Models.CurrencyTypes.Orbs)));

        account.Orbs = newValue;

        if (OrbsModified != null)
        {
            OrbsModified.Invoke();
        }
    }

		private void OnCraftingDustModified(int newValue)
		{
			if (Dust < newValue) 
				ModalPushAlert.ShowAlert (Localization.GetString(2411, newValue - Dust, DisplayUtils.GetCurrencyIcon(TorlaNex.MightAndMayhem.Client.Models.CurrencyTypes.Dust)));

			account.Dust = newValue;

			if (DustModified != null)
			{
				DustModified.Invoke ();
			}
		}

	private void Init_CurrencyTransactions ()
	{
		GameOperations.OnGemsModified += OnGemsModified;
		GameOperations.OnGoldModified += OnGoldModified;
        GameOperations.OnOrbsModified += OnOrbsModified;
		// These are instance methods added to GameOperations events, so they keep this Account
		// instance referenced until Reset removes them.
		GameOperations.OnDustModified += OnCraftingDustModified;
        
	}

	private void Reset_CurrencyTransactions ()
	{
		GameOperations.OnGemsModified -= OnGemsModified;
		GameOperations.OnGoldModified -= OnGoldModified;
        GameOperations.OnOrbsModified -= OnOrbsModified;
		GameOperations.OnDustModified -= OnCraftingDustModified;
	}
	#endregion

}
