using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using TorlaNex.MightAndMayhem.Client.Data;
using TorlaNex.MightAndMayhem.Client.Models;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : GameTest
{
	/// <summary>The live behaviour of this type (for screens without an ActiveInstance).</summary>
	static T Live<T>() where T : MonoBehaviour
	{
		var all = (List<MonoBehaviour>)typeof(PlayerLoop).GetField("behaviours", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		return all.OfType<T>().FirstOrDefault(b => b != null && b.gameObject.activeInHierarchy);
	}

	[Fact]
	public void Credits_SlidesInOpensLinksAndClosesToSettings()
	{
		CreditsMenu.Show();
		var credits = Open<CreditsMenu>();
		Frames(0.6f);

		Assert.Equal(0f, credits.Content.transform.localPosition.y);
		Assert.Equal(0.75f, credits.Background.GetComponent<Image>().color.a, 3);
		var links = new Dictionary<Action, string> {
			{ credits.OnEULATapped, "http://www.torlanex.com/terms_might.html" },
			{ credits.OnPrivacyTapped, "http://www.torlanex.com/privacypolicy.html" },
			{ credits.OnGeorgiaTapped, "http://www.tourgeorgiafilm.com" },
			{ credits.OnEGGTapped, "https://gamesgroup.eu/" },
			{ credits.OnLegalTapped, "http://www.torlanex.com/terms_might.html" }
		};
		foreach (var link in links) {
			link.Key();
			Assert.Equal(link.Value, Application.LastOpenedURL);
		}

		credits.OnCloseTapped();
		Frames(0.6f);
		Assert.Null(Open<CreditsMenu>());
		Assert.NotNull(Open<SettingsMenu>());
	}

	[Fact]
	public void DailyQuestProgress_ShowsTheProgressAndClosesAfterItsTween()
	{
		DailyQuestProgressAlert.Show(2);
		var alert = Live<DailyQuestProgressAlert>();

		Assert.Equal("3002", alert.Title.text);
		Assert.Equal("3102 <color=#aaddffff>(0/5)</color>", alert.Description.text);
		Assert.True(DisplayUtils.PopupAlertActive);
		Frames(2.5f);
		Assert.True(alert == null);
		Assert.False(DisplayUtils.PopupAlertActive);
	}

	[Fact]
	public void DailyQuestProgress_SuppressedByThePreference()
	{
		PlayerPrefs.SetFloat("s_ga", 0f);

		DailyQuestProgressAlert.Show(2);

		Assert.Null(Live<DailyQuestProgressAlert>());
		Assert.False(DisplayUtils.PopupAlertActive);
	}

	[Fact]
	public void DailyReward_ShowsFiveNodesAndOneTapClaimsOnceAndCloses()
	{
		Account.account.LastDailyReward = ServerTime.Now.AddDays(-1);
		Account.account.CurrentDailyRewardId = 2;

		DailyRewardModal.Show();
		var modal = Open<DailyRewardModal>();
		var nodes = modal.RewardContainer.GetComponentsInChildren<ModalDailyReward_Node>();
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, nodes.Select(n => n.Index));
		Assert.All(nodes, n => Assert.Equal(2, n.CurrentRewardId));

		Frames(1.2f);
		modal.OnTapped();
		modal.OnTapped();
		Frames(1f);

		Assert.Equal(0, Data<int>(SentOne(GameClientOps.DailyReward)));
		Assert.Null(Open<DailyRewardModal>());
	}

	[Fact]
	public void DailyReward_NotShownTwiceOnOneServerDay()
	{
		Account.account.LastDailyReward = ServerTime.Now;

		DailyRewardModal.Show();

		Assert.Null(Open<DailyRewardModal>());
	}

	[Fact]
	public void OldDailyReward_ShowOpensTheCurrentWindow()
	{
		DailyRewardModal_OLD.Show();

		Assert.NotNull(Open<DailyRewardModal>());
	}

	[Fact]
	public void Disconnected_ReconnectResetsNetworkingAndCloses()
	{
		int outcomes = 0;
		Action onConnected = () => outcomes++;
		Action<Exception> onFailed = e => outcomes++;
		GameOperationsManager.OnConnected += onConnected;
		GameOperationsManager.OnConnectionFailed += onFailed;
		try {
			DisconnectedMenu.Show();
			GameOperationsManager.EnqueueClient(new ClientOperationItem { op = GameClientOps.DailyReward });

			Open<DisconnectedMenu>().OnReconnectTapped();

			Assert.Null(Open<DisconnectedMenu>());
			Assert.Equal(0, GameOperationsManager.QueuedClientCount);
			// A new connection was started: it reports its outcome on a frame step.
			for (int i = 0; i < 100 && outcomes == 0; i++) {
				Thread.Sleep(50);
				GameOperationsManager.Update();
			}
			Assert.Equal(1, outcomes);
		}
		finally {
			GameOperationsManager.OnConnected -= onConnected;
			GameOperationsManager.OnConnectionFailed -= onFailed;
		}
	}

	[Fact]
	public void Disconnected_CloseQuits()
	{
		int quits = 0;
		Action onQuit = () => quits++;
		Application.quitting += onQuit;
		try {
			DisconnectedMenu.Show();
			Open<DisconnectedMenu>().OnCloseTapped();
			Assert.Equal(1, quits);
		}
		finally {
			Application.quitting -= onQuit;
		}
	}
}
