/*
 * Drives UI screens through their tap handlers and checks what they show, what they send, and what
 * they open or close. Frames advances game time so that the tweens and timed closes can finish.
 * Open finds a screen's live instance. Outcomes are read from test hooks on the engine and the
 * networking layer: the last opened link, the quitting event and the sent ops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TorlaNex.AppUtilities;
using TorlaNex.MightAndMayhem.Client.Data;
using TorlaNex.MightAndMayhem.Client.Models;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : GameTest
{
	[Fact]
	public void Credits_SlidesInOpensLinksAndClosesToSettings()
	{
		CreditsMenu.Show();
		var credits = Open<CreditsMenu>();
		Frames(0.6f);

		// After 0.6 s the content has slid to y 0 and the background has faded to 0.75 alpha.
		Assert.Equal(0f, credits.Content.transform.localPosition.y);
		Assert.Equal(0.75f, credits.Background.GetComponent<Image>().color.a, 3);
		var links = new Dictionary<Action, string> {
			{ credits.OnEULATapped, "http://www.torlanex.com/terms_might.html" },
			{ credits.OnPrivacyTapped, "http://www.torlanex.com/privacypolicy.html" },
			{ credits.OnGeorgiaTapped, "http://www.tourgeorgiafilm.com" },
			{ credits.OnEGGTapped, "https://gamesgroup.eu/" },
			{ credits.OnLegalTapped, "http://www.torlanex.com/terms_might.html" }
		};
		// Each link handler is invoked directly and checked against the link recorded by the
		// engine hook.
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
	public void DailyQuestProgress_SuppressedByThePreferenceElseShownUntilItsTweenEnds()
	{
		// A value of 0 for the s_ga preference suppresses the progress popup entirely; 1 allows
		// it.
		PlayerPrefs.SetFloat("s_ga", 0f);
		DailyQuestProgressAlert.Show(2);
		Assert.False(DisplayUtils.PopupAlertActive);

		PlayerPrefs.SetFloat("s_ga", 1f);
		DailyQuestProgressAlert.Show(2);
		Assert.True(DisplayUtils.PopupAlertActive);
		// The alert keeps no instance: its view is instantiated as Display does.
		var alert = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/DailyQuestProgressAlert")).GetComponent<DailyQuestProgressAlert>();
		Assert.Equal("3002", alert.Title.text);
		Assert.Equal("3102 <color=#aaddffff>(0/5)</color>", alert.Description.text);
		Frames(2.5f);
		// Once its 2.5 s tween ends, the alert destroys itself, and a destroyed engine object
		// compares equal to null.
		Assert.True(alert == null);
		Assert.False(DisplayUtils.PopupAlertActive);
	}

	[Fact]
	public void DailyReward_ShowsFiveNodesAndOneTapClaimsOnceAndCloses()
	{
		// A claim dated the previous server day makes a new reward due, and all five nodes are
		// told that reward 2 is current.
		Account.account.LastDailyReward = ServerTime.Now.AddDays(-1);
		Account.account.CurrentDailyRewardId = 2;

		DailyRewardModal.Show();
		var modal = Open<DailyRewardModal>();
		var nodes = modal.RewardContainer.GetComponentsInChildren<ModalDailyReward_Node>();
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, nodes.Select(n => n.Index));
		Assert.All(nodes, n => Assert.Equal(2, n.CurrentRewardId));

		Frames(1.2f);
		// Taps repeated at once or after 0.2 s must still produce exactly one DailyReward op, and
		// the modal then closes.
		modal.OnTapped();
		modal.OnTapped();
		Frames(0.2f);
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
	public void Disconnected_ReconnectResetsNetworkingAndClosesAndCloseQuits()
	{
		int outcomes = 0, quits = 0;
		Action onConnected = () => outcomes++, onQuit = () => quits++;
		Action<Exception> onFailed = e => outcomes++;
		GameOperationsManager.OnConnected += onConnected;
		GameOperationsManager.OnConnectionFailed += onFailed;
		Application.quitting += onQuit;
		try {
			DisconnectedMenu.Show();
			GameOperationsManager.EnqueueClient(new ClientOperationItem { op = GameClientOps.DailyReward });

			Open<DisconnectedMenu>().OnReconnectTapped();

			Assert.Null(Open<DisconnectedMenu>());
			// Reconnecting resets networking, which drops the queued DailyReward op instead of
			// sending it.
			Assert.Empty(Sent());
			// A new connection was started: it reports its outcome on a frame step.
			for (int i = 0; i < 100 && outcomes == 0; i++) {
				Thread.Sleep(50);
				GameOperationsManager.Update();
			}
			Assert.Equal(1, outcomes);

			DisconnectedMenu.Show();
			Open<DisconnectedMenu>().OnCloseTapped();
			// The close button quits the application, which raises the quitting event once.
			Assert.Equal(1, quits);
		}
		finally {
			GameOperationsManager.OnConnected -= onConnected;
			GameOperationsManager.OnConnectionFailed -= onFailed;
			Application.quitting -= onQuit;
		}
	}

	[Fact]
	public void GemOffer_BuyAnswersUnpaidAndCloseCancels()
	{
		int failedCode = 0, canceled = 0;
		ModalGemOffer.Show(130, null, code => failedCode = code, () => canceled++);
		Open<ModalGemOffer>().OnBuyTapped();
		// Buying fails with NotPaid, gems stay at 100, the cancel callback is not called, and the
		// offer closes.
		Assert.Equal((StoreClient.NotPaid, 0, 100), (failedCode, canceled, Account.Gems));
		Assert.Null(Open<ModalGemOffer>());

		ModalGemOffer.Show(130, null, null, () => canceled++);
		// Closing the offer calls only the cancel callback.
		Open<ModalGemOffer>().OnCloseTapped();
		Assert.Equal(1, canceled);
		Assert.Null(Open<ModalGemOffer>());
	}
}
