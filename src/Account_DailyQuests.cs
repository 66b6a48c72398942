/*
 * Relays daily quest pushes from GameOperations to static events, and sends the player's daily
 * quest requests after updating the local quest list where the outcome is known. The four push
 * handlers are hooked in Init_DailyQuests and unhooked in Reset_DailyQuests. Request methods check
 * their id against account.DailyQuests before any server call, and the reward request also checks
 * GameMetadata; a failed check logs an error and returns false. Gem costs are checked and paid
 * through ins before the request goes out.
 */
using TorlaNex.MightAndMayhem.Client.Data;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public partial class Account // From Account.cs
{
	#region DailyQuests
	public static event Action<int> OnDailyQuestCompleted;
	public static event Action<int> OnDailyQuestUpdated;
	public static event Action<int> OnDailyQuestRewarded;
	public static event Action OnDailyQuestsUpdated;

	public static void DailyQuestProgressModified (int id)
	{
		// The progress alert is shown before listeners run, so it appears even when nothing is
		// subscribed.
		DailyQuestProgressAlert.Show (id);

		if (OnDailyQuestUpdated != null)
			OnDailyQuestUpdated.Invoke (id);
	}

	public static void DailyQuestCompleted (int id)
	{
		if (OnDailyQuestCompleted != null)
			OnDailyQuestCompleted.Invoke (id);
	}

	public static void DailyQuestRewardReceived (int id)
	{
		var quest = GameMetadata.DailyQuests [ id ];

        ModalPushAlert.ShowAlert(Localization.GetString(2384, DisplayUtils.GetCurrencyIcon(quest.RewardCurrencyType), quest.RewardValue, Localization.GetString(quest.TitleId)));

		if (OnDailyQuestRewarded != null)
			OnDailyQuestRewarded.Invoke (id);
	}

    public static void DailyQuestsReceived ()
    {
        if (OnDailyQuestsUpdated != null)
            OnDailyQuestsUpdated.Invoke ();
    }

    public static List<DailyQuestData> DailyQuests
    {
        get
        {
            // Returns the stored list itself, so changing an entry changes the account's state, as
            // the request methods below do.
            return account.DailyQuests;
        }
    }

	public static bool RequestDailyQuestReward (int id)
	{
		if (!GameMetadata.DailyQuests.ContainsKey (id))
		{
			Debug.LogError ("Account.RequestDailyQuestReward : Invalid DailyQuest ID[" + id + "] - Account contains no DailyQuest with this ID.");
			return false;
		}

		if (!account.DailyQuests.Any ((DailyQuestData q) => q.ID == id))
		{
			Debug.LogError ("Account.RequestDailyQuestReward : Invalid DailyQuest ID[" + id + "] - Account contains no DailyQuest with this ID.");
			return false;
		}

		// Only entries that are active and have reached the quest's TargetValue are reset here.
		// With a target of 10, progress 12 becomes 0 and the quest waits until one day past
		// ServerTime.Now. Progress 8 is left as it is, but the request is still sent.
		var quest = GameMetadata.DailyQuests [ id ];

		// Verify Daily Quest is ready to be redeemed
		foreach (var data in DailyQuests.Where((DailyQuestData d) => d.ID == id && d.IsActive && d.Progress >= quest.TargetValue))
		{
			data.Progress = 0;
			data.ActivationTime = ServerTime.Now.AddDays (1);
		}

		GameOperations.RequestDailyQuestReward (id);

		return true;
	}

	public static bool RequestStartDailyQuest (int id)
	{
		if (!account.DailyQuests.Any ((DailyQuestData q) => q.ID == id))
		{
			Debug.LogError ("Account.RequestStartDailyQuest : Invalid DailyQuest ID[" + id + "] - Account contains no DailyQuest with this ID.");
			return false;
		}

		// Gems are charged once for each entry of this id that is not yet active. An already
		// active quest is sent to the server with no charge. A failed CanPurchase shows the gem
		// offer and returns false before any request is sent.
		foreach (var data in DailyQuests.Where((DailyQuestData d) => d.ID == id && !d.IsActive))
		{
			// Process payment for early activation
			if (!ins.CanPurchase (TorlaNex.MightAndMayhem.Client.Models.CurrencyTypes.Gems, DailyQuest.EarlyActivationCost))
			{
                ModalPushAlert.ShowAlert(Localization.GetString(2385, DisplayUtils.GetCurrencyIcon(TorlaNex.MightAndMayhem.Client.Models.CurrencyTypes.Gems)));

                ModalGemOffer.Show(DailyQuest.EarlyActivationCost);
                return false;
			}

			ins.Purchase (TorlaNex.MightAndMayhem.Client.Models.CurrencyTypes.Gems, DailyQuest.EarlyActivationCost);

			data.ActivationTime = ServerTime.Now;
		}

		GameOperations.RequestStartDailyQuest (id);

		return true;
	}

	public static bool RequestCycleDailyQuest (int id)
	{
		// Only an active quest can be cycled. A quest that exists but is inactive fails here with
		// the same no-quest message.
		if (!account.DailyQuests.Any ((DailyQuestData q) => q.ID == id && q.IsActive))
		{
			Debug.LogError ("Account.RequestCycleDailyQuest : Invalid DailyQuest ID[" + id + "] - Account contains no DailyQuest with this ID.");
			return false;
		}

		Analytics.EGGLog ("daily_quest_recycle");

		GameOperations.RequestCycleDailyQuest (id);

		return true;
	}

	public static bool RequestUnlockDailyQuestSlot ()
	{
		// With a limit of 3 and MaximumDailyQuests of 4, the slot opens and the limit becomes 4;
		// after that, every call is refused here.
		if (account.DailyQuestLimit >= DailyQuest.MaximumDailyQuests)
		{
			Debug.LogError ("Account [" + DisplayName + "] cannot unlock another quest slot because it has already reached the maximum number of allowed Daily Quests [" + DailyQuest.MaximumDailyQuests + "].");
            return false;
		}

		int cost = DailyQuest.EarlyUnlockSlotCost;

		if (!ins.CanPurchase (TorlaNex.MightAndMayhem.Client.Models.CurrencyTypes.Gems, cost))
		{
			ModalPushAlert.ShowAlert (Localization.GetString(2385, DisplayUtils.GetCurrencyIcon(TorlaNex.MightAndMayhem.Client.Models.CurrencyTypes.Gems)));
			ModalGemOffer.Show (cost);
			return false;
		}

		ins.Purchase (TorlaNex.MightAndMayhem.Client.Models.CurrencyTypes.Gems, cost);

		// The limit is raised locally before the server request, and analytics records the spend
		// as a negative amount.
		account.DailyQuestLimit++;

		Analytics.EGGLog ("daily_quest_slot_unlock", -cost);

        GameOperations.RequestUnlockDailyQuestSlot ();
		return true;

	}

	private void Init_DailyQuests ()
	{
		GameOperations.OnDailyQuestProgressModified += DailyQuestProgressModified;
		GameOperations.OnDailyQuestCompleted += DailyQuestCompleted;
		GameOperations.OnDailyQuestRewardReceived += DailyQuestRewardReceived;
        GameOperations.OnDailyQuestsReceived += DailyQuestsReceived;

        Debug.LogFormat ("*** DAILY QUEST INIT ***");

    }

	private void Reset_DailyQuests ()
	{
		GameOperations.OnDailyQuestProgressModified -= DailyQuestProgressModified;
		GameOperations.OnDailyQuestCompleted -= DailyQuestCompleted;
		GameOperations.OnDailyQuestRewardReceived -= DailyQuestRewardReceived;
        GameOperations.OnDailyQuestsReceived -= DailyQuestsReceived;

        Debug.LogFormat ("*** DAILY QUEST RESET ***");
	}
	#endregion

}
