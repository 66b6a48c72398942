/*
 * Tests how battle-related server ops change the client: starting a battle, routing in-battle
 * events, applying results for each battle type, cancelation, asset readiness, health changes and
 * the duel request flow. The constructor clears the static battle state before each test. Battle
 * builds a two-player state in which the test account's results set the victory flag and the list
 * of lost heroes. Each test then checks the account data, the battle manager and the screen that
 * opens.
 */
using System;
using System.Collections.Generic;
using TorlaNex.MightAndMayhem.Client.Data;
using TorlaNex.MightAndMayhem.Client.Models;
using TorlaNex.MightAndMayhem.Client.Models.BattleSystem;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
	static readonly Guid a1 = new Guid("00000000-0000-0000-0000-0000000000a1");
	static readonly Guid a2 = new Guid("00000000-0000-0000-0000-0000000000a2");

	/// <summary>
	/// xUnit builds a new instance for every test, so this resets the statics that would otherwise
	/// carry over: the manager, the current battle, the locally consumed boosts and any pending
	/// remote damage.
	/// </summary>
	public BattleTests()
	{
		BattleManager.Unload();
		BattleSystem.CurrentBattle = null;
		BattleSystem.BoostsConsumedLocally.Clear();
		GameOperations.applyRemoteDamageData = null;
	}

	/// <summary>A battle of the test account (1001, heroes a1 and a2) against bot 2002, with its results.</summary>
	static BattleState Battle(BattleTypes type, bool victory = true, params Guid[] losses)
	{
		var me = new BattleAccountModel { ID = 1001, Team = new BattleTeamModel { Characters = new List<BattleCharacterModel> {
			new BattleCharacterModel { BattleCharacterGuid = a1, CharacterID = 1 },
			new BattleCharacterModel { BattleCharacterGuid = a2, CharacterID = 2 } } } };
		var bot = new BattleAccountModel { ID = 2002, IsBot = true, Team = new BattleTeamModel { Characters = new List<BattleCharacterModel>() } };
		return new BattleState {
			BattleData = new BattleDataModel { BattleType = type, Difficulty = 1, Players = new Dictionary<int, BattleAccountModel> { { 1001, me }, { 2002, bot } } },
			BattleResults = new BattleResultsModel { BattleType = type, Difficulty = 1, AccountResults = new Dictionary<int, BattleResultsAccountModel> {
				{ 1001, new BattleResultsAccountModel { Victory = victory, Losses = new List<Guid>(losses) } } } }
		};
	}

	[Fact]
	public void StartBattle_LoadsTheBattleAndTakesTheAccountOutOfBotMode()
	{
		// Both flags are set beforehand, so the assertions show that StartBattle resets them.
		GameOperations.IgnoreSendingBattleResults = true;
		BattleManager.SetBotModeForAccount(1001, true);

		Receive(GameServerOps.StartBattle, Battle(BattleTypes.Arena));

		Assert.Equal(2, BattleSystem.CurrentBattle.BattleData.Players.Count);
		Assert.NotNull(BattleManager.Instance);
		Assert.False(GameOperations.IgnoreSendingBattleResults);
		Assert.False(BattleManager.IsBotModeForAccount(1001));
	}

	[Fact]
	public void BattleEvent_RoutesEmotesAndConnectionChangesAndQueuesTheRest()
	{
		// Init first, so a manager with an event queue exists to receive the events that are not
		// routed elsewhere.
		BattleManager.Init();
		var seen = new List<string>();
		Action<BattleEvent> emote = e => seen.Add("emote " + e.SourceAccount);
		Action<int> lost = id => seen.Add("lost " + id);
		Action<int> back = id => seen.Add("back " + id);
		BattleEvents.OnEmoteReceived += emote;
		BattleEvents.OnPlayerDisconnected += lost;
		BattleEvents.OnPlayerReconnected += back;
		try {
			// Emote, disconnect and reconnect events go to their own events. None is not routed
			// and ends up as the only queued event.
			foreach (var type in new[] { BattleEventTypes.BattleEmoteDisplayed, BattleEventTypes.RemoteDisconnected, BattleEventTypes.RemoteReconnected, BattleEventTypes.None }) {
				Receive(GameServerOps.ReceiveBattleEvent, new BattleEvent { EventType = type, SourceAccount = 2002 });
			}
		}
		finally {
			BattleEvents.OnEmoteReceived -= emote;
			BattleEvents.OnPlayerDisconnected -= lost;
			BattleEvents.OnPlayerReconnected -= back;
		}

		Assert.Equal(new[] { "emote 2002", "lost 2002", "back 2002" }, seen);
		Assert.Equal(BattleEventTypes.None, Assert.Single(BattleManager.Instance.EventQueue).EventType);
	}

	[Fact]
	public void ArenaResults_ConsumeBoostsKillLossesCountTheWinAndShowTheScreen()
	{
		// Boost 1 starts at 3 and is listed twice in BoostsConsumed, but one use was already
		// counted locally. Only one more is subtracted, so 3 - 2 + 1 = 2.
		Account.account.BattleBoosts[1] = 3;
		BattleSystem.BoostsConsumedLocally.Add(1);
		Account.account.LastBattleState = new BattleState();
		// The second loss is a GUID that belongs to no hero on the team.
		var state = Battle(BattleTypes.Arena, true, a1, Guid.NewGuid());
		state.BattleResults.AccountResults[1001].BoostsConsumed = new List<int> { 1, 1 };

		Receive(GameServerOps.BattleResults, state);

		Assert.Equal(2, Account.account.BattleBoosts[1]);
		// The lost hero gets CompletionTime DataUtils.MaxValue. The win counts toward the daily
		// quest counter, the cached LastBattleState is dropped and the arena results screen opens.
		Assert.Equal(DataUtils.MaxValue, Hero(0).CompletionTime);
		Assert.True(Hero(1).IsDeployable);
		Assert.Equal(1, Account.account.DailyQuestCounter);
		Assert.Null(Account.account.LastBattleState);
		Assert.NotNull(Open<BattleResults_Arena>());
	}

	[Fact]
	public void CampaignResults_AdvanceTheCampaignAndGrantFlags()
	{
		// Mission 52 is registered in zone 2 so that the second round can clear it as the
		// campaign's last mission.
		GameMetadata.Missions[52] = new Mission { ID = 52, ZoneID = 2 };
		var state = Battle(BattleTypes.Campaign);
		// Clearing mission 2 appends it after mission 1, advances to mission 3 in zone 2 and
		// stores 2 under the "lmc" pref.
		state.BattleResults.MissionID = 2;

		Receive(GameServerOps.BattleResults, state);

		Assert.Equal(new List<int> { 1, 2 }, Account.account.CampaignMissions);
		Assert.Equal(3, Account.CurrentMission);
		Assert.Equal(2, Account.CurrentZone);
		Assert.Equal(2, PlayerPrefs.GetInt("lmc"));
		Assert.NotNull(Open<BattleResults_Campaign>());

		// The last mission cleared at champion difficulty: its flag, and the campaign restarts one difficulty up.
		state.BattleResults.MissionID = 52;
		// At difficulty 3, clearing mission 52 adds battle flag 32, sets the campaign difficulty
		// to 2, empties the cleared list and returns to mission 1 in zone 1.
		state.BattleResults.Difficulty = 3;
		Receive(GameServerOps.BattleResults, state);

		Assert.Contains(32, Account.account.BattleFlags);
		Assert.Equal(2, Account.account.CampaignDifficulty);
		Assert.Empty(Account.account.CampaignMissions);
		Assert.Equal(1, Account.CurrentMission);
		Assert.Equal(1, Account.CurrentZone);
	}

	[Fact]
	public void EliteResults_UnequipLostDraftHeroesAndUseDraftedBoosts()
	{
		// Drafted heroes occupy slots 1 and 2. Losing a1 must remove slot 1 only, and the consumed
		// boost must leave the drafted list.
		Account.EquippedDraftCharacters[1] = a1;
		Account.EquippedDraftCharacters[2] = a2;
		Account.account.EliteTournamentData.DraftedBattleBoosts.Add(1);
		var state = Battle(BattleTypes.EliteTournament, false, a1);
		state.BattleResults.AccountResults[1001].BoostsConsumed = new List<int> { 1 };

		Receive(GameServerOps.BattleResults, state);

		Assert.Equal(new[] { 2 }, Account.EquippedDraftCharacters.Keys);
		Assert.Empty(Account.account.EliteTournamentData.DraftedBattleBoosts);
		Assert.Equal(2, Account.account.BattleBoosts[1]);
		Assert.True(Hero(0).IsDeployable);
		Assert.NotNull(Open<BattleResults_EliteTournament>());
	}

	/// <summary>
	/// Each case removes one part that the results handler needs. Any of them sends the client to
	/// the main menu with no results screen, and the listed loss is not applied.
	/// </summary>
	[Theory]
	[InlineData("state")]
	[InlineData("results")]
	[InlineData("data")]
	[InlineData("player results")]
	[InlineData("player data")]
	public void BattleResults_MissingPartGoesToTheMainMenu(string missing)
	{
		var state = Battle(BattleTypes.Arena, true, a1);
		switch (missing) {
			case "state": state = null; break;
			case "results": state.BattleResults = null; break;
			case "data": state.BattleData = null; break;
			case "player results": state.BattleResults.AccountResults.Remove(1001); break;
			case "player data": state.BattleData.Players.Remove(1001); break;
		}

		Receive(GameServerOps.BattleResults, state);

		Assert.NotNull(Open<MainMenu>());
		Assert.Null(Open<BattleResults_Arena>());
		Assert.True(Hero(0).IsDeployable);
	}

	[Fact]
	public void BattleEnded_ShowsTheResultsAndTerminateDropsTheCachedBattle()
	{
		// ReceiveBattleEnded and TerminateBattle both drop the cached LastBattleState, but only
		// the first opens a results screen.
		Account.account.LastBattleState = Battle(BattleTypes.Duel);
		Receive(GameServerOps.ReceiveBattleEnded, Battle(BattleTypes.Duel));
		Assert.NotNull(Open<BattleResults_Duel>());
		Assert.Null(Account.account.LastBattleState);

		Account.account.LastBattleState = Battle(BattleTypes.Duel);
		Receive(GameServerOps.TerminateBattle, 0);
		Assert.Null(Account.account.LastBattleState);
	}

	[Fact]
	public void BattleCanceled_AlertsThenUnloadsTheBattleAndReturnsToTheMenu()
	{
		BattleSystem.CurrentBattle = Battle(BattleTypes.Arena);
		BattleManager.Init();

		// The payload is a title and a description, and the alert shows the description. Tapping
		// OK unloads the manager, clears the current battle and opens the main menu.
		Receive(GameServerOps.BattleCanceled, new[] { "Canceled", "The opponent left." });
		Assert.Equal("The opponent left.", Open<ModalAlert>().Description.text);
		Tap(Localization.GetString(Localization.CommonStrings.Ok));

		Assert.Null(BattleManager.Instance);
		Assert.Null(BattleSystem.CurrentBattle);
		Assert.NotNull(Open<MainMenu>());
	}

	[Fact]
	public void AllAssetsLoaded_MarksClientsReadyOnceTheBattleIsLoaded()
	{
		// The op arrives before any manager exists. It is remembered and applied only after Init
		// and one loop step.
		Receive(GameServerOps.AllBattleAssetsLoaded, 0);
		BattleManager.Init();
		Assert.False(BattleManager.Instance.AllClientsReady);

		PlayerLoop.Step(0f);
		Assert.True(BattleManager.Instance.AllClientsReady);
	}

	[Fact]
	public void CharactersDamaged_AppliedNowOrOnceTheBattleIsLoaded()
	{
		// Damage received before the battle is held and applied after Init plus a step. Damage
		// received during the battle is appended at once as the second entry.
		Receive(GameServerOps.NotifyCharactersDamaged, new PersistedCharacterHealthModification { CharacterGuid = a1, HealthModification = -5 });
		BattleSystem.CurrentBattle = Battle(BattleTypes.Arena);
		BattleManager.Init();
		PlayerLoop.Step(0f);
		Assert.Equal(-5, Assert.Single(BattleManager.Instance.HealthModifications).HealthModification);

		Receive(GameServerOps.NotifyCharactersDamaged, new PersistedCharacterHealthModification { CharacterGuid = a2, HealthModification = -3 });
		Assert.Equal(a2, BattleManager.Instance.HealthModifications[1].CharacterGuid);
	}

	[Fact]
	public void DuelRequested_ShowsTheRequestAndAcceptedOpensTheDuel()
	{
		// Receiving a request stores it in ModalDuelRequest.Request and opens the modal.
		// Acceptance closes the modal and opens DuelMenu for the same sender.
		var duel = new DuelRequestModel { SenderAccountID = 2002, DuelStatus = DuelStates.Accepted };
		Receive(GameServerOps.DuelRequested, duel);
		Assert.Equal(2002, ModalDuelRequest.Request.SenderAccountID);
		Assert.NotNull(Open<ModalDuelRequest>());

		Receive(GameServerOps.DuelRequestAccepted, duel);
		Assert.Null(Open<ModalDuelRequest>());
		Assert.NotNull(Open<DuelMenu>());
		Assert.Equal(2002, DuelMenu.DuelDetails.SenderAccountID);
	}

	/// <summary>
	/// Each rejection reason closes the pending request and shows an alert with its own title.
	/// </summary>
	[Theory]
	[InlineData(DuelStates.SenderNotAvailable, "3319")]
	[InlineData(DuelStates.TargetAccountNotAvailable, "3321")]
	[InlineData(DuelStates.AlreadyPending, "3323")]
	public void DuelRejected_ClosesTheRequestAndAlertsTheReason(DuelStates reason, string title)
	{
		Receive(GameServerOps.DuelRequested, new DuelRequestModel { SenderAccountID = 2002 });

		Receive(GameServerOps.DuelRequestRejected, new DuelRequestModel { DuelStatus = reason });

		Assert.Null(Open<ModalDuelRequest>());
		Assert.Equal(title, Open<ModalAlert>().Title.text);
	}

	[Fact]
	public void DuelCanceled_ReturnsTheDuelPlayerToTheMenuWithAnAlert()
	{
		Receive(GameServerOps.DuelRequestAccepted, new DuelRequestModel { SenderAccountID = 2002 });

		// A cancel after acceptance returns to the main menu and shows an alert.
		Receive(GameServerOps.DuelCanceled, 0);

		Assert.NotNull(Open<MainMenu>());
		Assert.Equal("3325", Open<ModalAlert>().Title.text);
	}
}
