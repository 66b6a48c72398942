/*
 * Checks that loading a full account payload sets the server clock, fills in the chest and daily
 * reward times, schedules notifications and raises AccountDataChanged once. It also checks that
 * null payloads are refused, and that Reset saves the account and stops reacting to server ops.
 */
using System;
using System.IO;
using System.Linq;
using TorlaNex.MightAndMayhem.Client.Data;
using TorlaNex.MightAndMayhem.Client.Models;
using UnityEngine;
using Xunit;

public class AccountLoadTests : GameTest
{
	[Fact]
	public void LoadAccountData_SetsClockDefaultsAlertsAndNotifications()
	{
		var data = Read<FullAccountData>("account.json");
		// The payload's server time is three hours ago, and the first hero is due to finish an
		// hour after it.
		DateTime server = data.account.CurrentServerTime = DateTime.UtcNow.AddHours(-3);
		data.account.CHaracters[0].CompletionTime = server.AddHours(1);
		int changed = 0;
		Action onChanged = () => changed++;
		Account.AccountDataChanged += onChanged;
		Account.LoadAccountData(data);
		Account.AccountDataChanged -= onChanged;

		Assert.Equal(1, changed);
		Assert.Equal(server, ServerTime.Now, TimeSpan.FromMinutes(1));
		Assert.Equal(server.AddHours(4), Account.account.NextMapChest, TimeSpan.FromMinutes(1));
		Assert.Equal(server, Account.account.LastDailyReward, TimeSpan.FromMinutes(1));
		Assert.Equal(Enumerable.Range(10002, 6), UTNotifications.Manager.Instance.ScheduledNotifications.Select(n => n.Id).OrderBy(id => id));
		Assert.Equal(DateTime.Today.AddHours(25), UTNotifications.Manager.Instance.ScheduledNotifications.Single(n => n.Id == 10007).TriggerDateTime, TimeSpan.FromMinutes(1));
		// Two hours on, the first hero's training alert falls due.
		ServerTime.SetServerTimeOffset(-TimeSpan.FromHours(2).Ticks);
		// A player loop step is what checks for the due alert.
		PlayerLoop.Step(0f);
		Assert.Equal("2382 (1001)", Open<ModalPushAlert>().Text.text);
	}

	[Fact]
	public void LoadAccountData_RefusesNullPayload()
	{
		var before = Account.account;
		Account.LoadAccountData(null);
		// An empty payload is refused too.
		Account.LoadAccountData(new FullAccountData());
		Assert.Same(before, Account.account);
	}

	[Fact]
	public void Reset_WritesAccountDataAndUnsubscribes()
	{
		Account.Reset();

		// The saved file decodes to the fixture account, 1001 with two heroes.
		var saved = OpSerializer<AccountData>.Deserialize(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "AccountData.bin")));
		Assert.Equal((1001, 2), (saved.AccountID, saved.CHaracters.Count));
		// After Reset these server ops change nothing: trophies and gems keep 150 and 100.
		Receive(GameServerOps.TrophiesModified, 500);
		Receive(GameServerOps.GemsModified, 500);
		Assert.Equal((150, 100), (Account.account.Trophies, Account.Gems));
	}
}
