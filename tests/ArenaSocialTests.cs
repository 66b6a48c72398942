/*
 * Exercises the account's arena, leaderboard, dialogue and message features by feeding server ops
 * through Receive, then checking stored values, raised events, open modals and the client ops
 * waiting to be sent. Every test starts from the shared GameTest fixture, where the test account
 * appears with ID 1001. Handlers attached to account events are detached before the assertions
 * run, so later tests don't pick up stray subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorlaNex.MightAndMayhem.Client.Data;
using TorlaNex.MightAndMayhem.Client.Models;
using TorlaNex.Social.Models;
using UnityEngine;
using Xunit;

public class ArenaSocialTests : GameTest
{
	/// <summary>
	/// Builds one leaderboard that can answer both the account and the alliance leaderboard ops. It
	/// has one account row (ID 7, rank 1, 900 trophies) and one alliance row (ID 3), and tests look
	/// for those IDs in the cache.
	/// </summary>
	static LeaderboardDataModel Board(LeaderboardTypes type)
	{
		return new LeaderboardDataModel {
			LeaderboardType = type,
			LeaderboardAccounts = new List<LeaderboardAccountDataModel> { new LeaderboardAccountDataModel { AccountID = 7, Rank = 1, Trophies = 900 } },
			LeaderboardAlliances = new List<AllianceListData> { new AllianceListData { AllianceId = 3 } }
		};
	}

	[Fact]
	public void Trophies_ClampAtZeroRaiseTheEventAndEmptyTheLeaderboardCache()
	{
		// Fills the AccountsNow cache first. The empty result later then shows that the trophy
		// change cleared the cache, not that it was never filled.
		Receive(GameServerOps.LeaderboardData, Board(LeaderboardTypes.AccountsNow));
		int raised = 0;
		Action count = () => raised++;
		Account.OnTrophiesModified += count;
		// A negative value is expected to be stored as 0, raising OnTrophiesModified exactly once.
		Account.Trophies = -5;

		Assert.Equal(0, Account.Trophies);
		Assert.Equal(1, raised);
		// Reading the cleared board also asks the server for it again. That is why exactly one
		// LeaderboardData request is expected next.
		Assert.Empty(Account.GetAccountLeaderboardData(LeaderboardTypes.AccountsNow));
		SentOne(GameClientOps.LeaderboardData);
		// The server's value is stored as given.
		Receive(GameServerOps.TrophiesModified, 420);
		Account.OnTrophiesModified -= count;
		// raised reaches 2 because the server's TrophiesModified op also fires the event. The
		// handler is detached only after that op is received.
		Assert.Equal((420, 2), (Account.Trophies, raised));
	}

	[Fact]
	public void ClaimArenaTournamentReward_MarksTheRankClaimedAndSendsOnce()
	{
		// Rank 2 is refused. An alert opens whose title ends with the trophy glyph, and nothing is
		// recorded as claimed.
		Assert.False(Account.ClaimArenaTournamentReward(2));
		Assert.Equal("2385 (" + LogCharacters.Trophy + ")", Open<ModalAlert>().Title.text);
		Assert.Empty(Account.account.ArenaTournamentRewardsClaimed);
		Open<ModalAlert>().Close();
		// Stepping the loop after Close lets the close finish before the next claim opens its own
		// alert.
		PlayerLoop.Step(0f);

		Assert.True(Account.ClaimArenaTournamentReward(1));
		// A repeated claim of the same rank returns false. The rank is then listed once, and
		// exactly one claim op carrying rank 1 was sent.
		Assert.False(Account.ClaimArenaTournamentReward(1));
		Assert.Equal("3274", Open<ModalAlert>().Title.text);
		Assert.Equal(new[] { 1 }, Account.account.ArenaTournamentRewardsClaimed);
		Assert.Equal(1, Data<int>(SentOne(GameClientOps.ClaimArenaTournamentReward)));
	}

	[Fact]
	public void ClaimArenaTournamentSeasonReward_SendsOnceTheAlertIsConfirmed()
	{
		// One unclaimed season reward makes the claim possible.
		Account.account.UnclaimedArenaSeasonRewards = 1;

		Assert.True(Account.ClaimArenaTournamentSeasonReward());
		Assert.Equal("3277 (10, " + LogCharacters.Gem + ", 100)", Open<ModalAlert>().Description.text);
		// Nothing is sent while the confirmation alert is open. The request goes out only after OK
		// is tapped, which also brings the unclaimed count to 0.
		Assert.Empty(Sent());
		Tap("OK");

		SentOne(GameClientOps.ClaimArenaTournamentSeasonReward);
		Assert.Equal(0, Account.account.UnclaimedArenaSeasonRewards);
	}

	[Fact]
	public void HasArenaTournamentSeasonEnded_ComparesServerTimeWithTheSeasonEnd()
	{
		// The fixture's season end lies ahead of ServerTime.Now. Moving it one minute into the
		// past flips the result.
		Assert.False(Account.HasArenaTournamentSeasonEnded());
		AccountData.ArenaTournamentSeasonEndDate = ServerTime.Now.AddMinutes(-1);
		Assert.True(Account.HasArenaTournamentSeasonEnded());
	}

	[Fact]
	public void Leaderboards_EmptyCacheRequestsAndReceivedDataFillsIt()
	{
		// An empty cache returns an empty list and sends one request that names the board type.
		Assert.Empty(Account.GetAccountLeaderboardData(LeaderboardTypes.AccountsAllTime));
		Assert.Equal(LeaderboardTypes.AccountsAllTime, Data<LeaderboardTypes>(SentOne(GameClientOps.LeaderboardData)));

		// Starts at a different type, so the assertion proves the event really carried
		// AccountsAllTime.
		LeaderboardTypes updated = LeaderboardTypes.AccountsFriends;
		Action<LeaderboardTypes> onUpdated = t => updated = t;
		Account.OnLeaderboardUpdated += onUpdated;
		Receive(GameServerOps.LeaderboardData, Board(LeaderboardTypes.AccountsAllTime));
		Account.OnLeaderboardUpdated -= onUpdated;

		Assert.Equal(LeaderboardTypes.AccountsAllTime, updated);
		Assert.Equal(7, Assert.Single(Account.GetAccountLeaderboardData(LeaderboardTypes.AccountsAllTime)).AccountID);
		// Once the cache is filled, reading it sends no further request.
		Assert.Empty(Sent());

		Assert.Empty(Account.GetAllianceLeaderboardData(LeaderboardTypes.AlliancesNow));
		Assert.Equal(LeaderboardTypes.AlliancesNow, Data<LeaderboardTypes>(SentOne(GameClientOps.LeaderboardData)));

		// Alliance boards arrive through their own op and fill the alliance cache from
		// LeaderboardAlliances.
		Receive(GameServerOps.AllianceLeaderboard, Board(LeaderboardTypes.AlliancesNow));

		Assert.Equal(3, Assert.Single(Account.GetAllianceLeaderboardData(LeaderboardTypes.AlliancesNow)).AllianceId);
		Assert.Empty(Sent());
	}

	[Fact]
	public void FriendsLeaderboard_RanksFriendsAndThePlayerByTrophies()
	{
		Account.FriendList.Add(7, new FriendData { AccountID = 7, FriendshipType = FriendshipTypes.Friend, Stats = new FriendStats { Trophies = 200 } });
		// The blocked entry has the most trophies but is left out of the board, which is built
		// locally without sending a request.
		Account.FriendList.Add(8, new FriendData { AccountID = 8, FriendshipType = FriendshipTypes.Blocked, Stats = new FriendStats { Trophies = 999 } });

		var board = Account.GetAccountLeaderboardData(LeaderboardTypes.AccountsFriends);

		Assert.Equal(new[] { (7, 1), (1001, 2) }, board.Select(r => (r.AccountID, r.Rank)));
		Assert.Empty(Sent());
	}

	[Fact]
	public void PlayDialogue_RefusesAnUnknownNameElseShowsItAndCallsBackAtItsEnd()
	{
		bool done = false;
		// An unknown name returns false and opens no dialogue.
		Assert.False(Account.PlayDialogue("Encounter_99_Victory", () => done = true));
		Assert.Null(Open<ModalCharacterDialogue>());
		Assert.True(Account.PlayDialogue("Encounter_5_Victory", () => done = true));

		var dialogue = Open<ModalCharacterDialogue>();
		Assert.Equal("QuestBot", dialogue.Speaker.text);
		Assert.Equal("3632", dialogue.Text.text);
		Assert.False(done);
		// The callback runs only after the dialogue is tapped and the loop has stepped, by which
		// time the modal is gone.
		dialogue.OnTapped();
		PlayerLoop.Step(0f);

		Assert.True(done);
		Assert.Null(Open<ModalCharacterDialogue>());

		// A random pool shows each of its own entries, none borrowed from another pool.
		var firstLines = new HashSet<string>();
		// Drawing 200 times from eight entries leaves each entry unseen with odds of about
		// (7/8)^200, roughly 2.5e-12. The strict Assert.Equivalent then demands exactly these
		// eight lines.
		for (int i = 0; i < 200; i++) {
			Account.PlayDialogue("OrcEvent_5_PlayerVictoryRandom", null);
			firstLines.Add(Open<ModalCharacterDialogue>().Text.text);
			Open<ModalCharacterDialogue>().Close();
			PlayerLoop.Step(0f);
		}
		Assert.Equivalent(new[] { "4375", "4377", "4379", "4381", "4384", "4386", "4388", "4390" }, firstLines, true);
	}

	[Fact]
	public void SimulatedMessages_AreKeptAndRaised()
	{
		// The same instances must come back from both the stored lists and the events, which is
		// checked with Assert.Same.
		var chat = new ChatMessage { SenderAccountID = 7, Message = "hi" };
		var mail = new GameMessage { MessageGuid = Guid.NewGuid(), Subject = "hello" };
		ChatMessage chatRaised = null;
		GameMessage mailRaised = null;
		Action<ChatMessage> onChat = m => chatRaised = m;
		Action<GameMessage> onMail = m => mailRaised = m;
		Account.ChatMessageReceived += onChat;
		Account.PrivateMessageReceived += onMail;
		Account.SimulateLocalChatMessageReceived(chat);
		Account.SimulatePrivateMessageReceived(mail);
		Account.ChatMessageReceived -= onChat;
		Account.PrivateMessageReceived -= onMail;

		Assert.Same(chat, Assert.Single(Account.ChatMessages));
		Assert.Same(mail, Assert.Single(Account.PrivateMessages));
		Assert.Same(chat, chatRaised);
		Assert.Same(mail, mailRaised);
	}
}
