/*
 * Checks the account's four currencies and its daily quests: local purchases, balance updates
 * pushed by the server, and quest requests that spend gems and send a client op. Each test starts
 * from the shared fixture account, whose values the expected numbers rely on: 100 gems, 1000 gold,
 * quest 1 active and quest 2 inactive, and a quest-slot limit of 3. Server ops are fed in through
 * Receive, and outgoing ops are read back with Sent and SentOne.
 */
using System;
using System.Reflection;
using TorlaNex.MightAndMayhem.Client.Data;
using TorlaNex.MightAndMayhem.Client.Models;
using Xunit;

public class CurrencyAndQuestTests : GameTest
{
	[Fact]
	public void Purchase_SpendsTheCurrencyAndRaisesItsEvent()
	{
		int raised = 0;
		Action count = () => raised++;
		Account.GemsModified += count;
		// Gems go from 100 to 70. The 1001 gold purchase is refused because it exceeds the 1000
		// held, and the orbs purchase adds 20 spent to give 30.
		Assert.True(Account.ins.Purchase(CurrencyTypes.Gems, 30));
		Assert.False(Account.ins.Purchase(CurrencyTypes.Gold, 1001));
		Assert.True(Account.ins.Purchase(CurrencyTypes.Orbs, 20));
		Account.GemsModified -= count;

		Assert.Equal((70, 1000, 30), (Account.Gems, Account.Gold, Account.Orbs));
		// Only the gem purchase raises GemsModified; the gold and orb purchases do not count
		// toward it.
		Assert.Equal(1, raised);
	}

	[Theory]
	[InlineData(GameServerOps.GemsModified, CurrencyTypes.Gems)]
	[InlineData(GameServerOps.GoldModified, CurrencyTypes.Gold)]
	[InlineData(GameServerOps.OrbsModified, CurrencyTypes.Orbs)]
	[InlineData(GameServerOps.DustModified, CurrencyTypes.Dust)]
	public void BalanceOp_SetsTheValueRaisesTheEventAndAlertsTheGain(GameServerOps op, CurrencyTypes currency)
	{
		// The balance property and its event are found by name from the currency, for example Dust
		// gives the property Dust and the event DustModified, so one test covers all four ops.
		var balance = typeof(Account).GetProperty(currency.ToString(), BindingFlags.Public | BindingFlags.Static);
		var modified = typeof(Account).GetEvent(currency + "Modified");
		int before = (int)balance.GetValue(null), raised = 0;
		Action count = () => raised++;
		modified.AddEventHandler(null, count);
		Receive(op, before + 30);
		modified.RemoveEventHandler(null, count);

		Assert.Equal(before + 30, (int)balance.GetValue(null));
		Assert.Equal(1, raised);
		// The alert shows the gain (new value minus old, here 30) together with the currency's
		// sprite tag.
		Assert.Equal("2411 (30, <sprite name=\"" + currency + "\">)", Open<ModalPushAlert>().Text.text);
	}

	[Fact]
	public void BalanceOp_DropShowsNoAlert()
	{
		// 400 is below the fixture's 1000 gold, so the balance drops and no gain alert is raised.
		Receive(GameServerOps.GoldModified, 400);

		Assert.Equal(400, Account.Gold);
		Assert.Null(Open<ModalPushAlert>());
	}

	[Fact]
	public void DailyQuestProgressOp_UpdatesOrAddsTheQuestAndItsPopupCloses()
	{
		int updated = 0;
		Action<int> onUpdated = id => updated = id;
		Account.OnDailyQuestUpdated += onUpdated;
		Receive(GameServerOps.DailyQuestProgressModified, new DailyQuestData { ID = 2, Progress = 4, ActivationTime = new DateTime(2025, 1, 1) });
		Account.OnDailyQuestUpdated -= onUpdated;
		// Quest 2 sits at index 1 of the list, and its progress is replaced in place.
		Assert.Equal(4, Account.DailyQuests[1].Progress);
		Assert.Equal(2, updated);

		// A quest that the account does not hold is added.
		Account.DailyQuests.RemoveAt(0);
		Receive(GameServerOps.DailyQuestProgressModified, new DailyQuestData { ID = 1, Progress = 1 });
		Assert.Equal(1, Account.DailyQuests.Find(q => q.ID == 1).Progress);
		// Five seconds of frames let the progress popup opened by these ops finish and close.
		Frames(5f);
		Assert.False(DisplayUtils.PopupAlertActive);
	}

	[Fact]
	public void DailyQuestCompletedAndRewardOps_RaiseTheirEventsAndAlertTheReward()
	{
		int completed = 0, rewarded = 0;
		Action<int> onCompleted = id => completed = id, onRewarded = id => rewarded = id;
		Account.OnDailyQuestCompleted += onCompleted;
		Account.OnDailyQuestRewarded += onRewarded;
		Receive(GameServerOps.DailyQuestCompleted, 1);
		Receive(GameServerOps.DailyQuestRewardReceived, 1);
		Account.OnDailyQuestCompleted -= onCompleted;
		Account.OnDailyQuestRewarded -= onRewarded;

		Assert.Equal(1, completed);
		Assert.Equal(1, rewarded);
		Assert.Equal("2384 (<sprite name=\"Gold\">, 200, 3001)", Open<ModalPushAlert>().Text.text);
	}

	[Fact]
	public void RequestDailyQuestReward_ResetsTheFinishedQuestAndSends()
	{
		Assert.True(Account.RequestDailyQuestReward(1));

		// Claiming the reward clears the quest's progress and deactivates it before the op is
		// sent.
		Assert.Equal(0, Account.DailyQuests[0].Progress);
		Assert.False(Account.DailyQuests[0].IsActive);
		Assert.Equal(1, Data<int>(SentOne(GameClientOps.DailyQuestReward)));
	}

	[Fact]
	public void RequestStartDailyQuest_PaysGemsForAnEarlyStartAndSends()
	{
		Assert.True(Account.RequestStartDailyQuest(2));
		Assert.True(Account.RequestStartDailyQuest(1));

		// Starting inactive quest 2 early costs 10 gems, 100 to 90. Both requests are still sent,
		// in call order.
		Assert.Equal(90, Account.Gems);
		Assert.True(Account.DailyQuests[1].IsActive);
		Assert.Equal(new[] { 2, 1 }, Sent().FindAll(o => o.op == GameClientOps.StartDailyQuest).ConvertAll(Data<int>));
	}

	[Fact]
	public void RequestCycleDailyQuest_SendsTheActiveQuest()
	{
		Assert.True(Account.RequestCycleDailyQuest(1));

		Assert.Equal(1, Data<int>(SentOne(GameClientOps.CycleDailyQuest)));
	}

	[Fact]
	public void RequestUnlockDailyQuestSlot_PaysGemsRaisesTheLimitAndSendsUpToTheMaximum()
	{
		// The first unlock costs 50 gems and raises the limit from 3 to 4; the second call is
		// refused and sends nothing.
		Assert.True(Account.RequestUnlockDailyQuestSlot());
		Assert.False(Account.RequestUnlockDailyQuestSlot());

		Assert.Equal(50, Account.Gems);
		Assert.Equal(4, Account.account.DailyQuestLimit);
		SentOne(GameClientOps.UnlockDailyQuestSlot);
	}

	[Fact]
	public void DailyQuestRequests_RefuseUnknownOrInactiveQuest()
	{
		Assert.False(Account.RequestDailyQuestReward(99));
		Assert.False(Account.RequestStartDailyQuest(99));
		Assert.False(Account.RequestCycleDailyQuest(99));
		// Quest 2 exists but is inactive, so cycling it is refused just like the unknown id 99.
		Assert.False(Account.RequestCycleDailyQuest(2));

		Assert.Equal(100, Account.Gems);
		Assert.Empty(Sent());
	}

	[Fact]
	public void DailyQuestRequests_WithTooFewGemsOpenTheGemOffer()
	{
		Account.Gems = 5;

		Assert.False(Account.RequestStartDailyQuest(2));
		// An early start of quest 2 costs 10 gems and only 5 are held, so the offer asks for the
		// missing 5.
		Assert.Equal(5, Open<ModalGemOffer>().MissingGems);
		Assert.False(Account.RequestUnlockDailyQuestSlot());

		Assert.Equal(5, Account.Gems);
		Assert.False(Account.DailyQuests[1].IsActive);
		Assert.Equal(3, Account.account.DailyQuestLimit);
		Assert.Empty(Sent());
	}
}
