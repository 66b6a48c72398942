/*
 * Checks Account's campaign calls on the account GameTest sets up: map mode, zone and mission with
 * their lookups, the map chest and its four-hour cooldown, the gem-priced locked chest, one-time
 * campaign chests, and starting a mission. Each test acts through Account, then reads account
 * fields, windows found by Open<T>, and the captured client ops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorlaNex.MightAndMayhem.Client.Data;
using TorlaNex.MightAndMayhem.Client.Models;
using Xunit;

public class AccountCampaignTests : GameTest
{
	[Fact]
	public void MapModeZoneAndMission_AreKeptAndLookedUp()
	{
		Assert.Equal((MapModes.WORLD, 1, 1), (Account.CurrentMapMode, Account.CurrentZone, Account.CurrentMission));
		Account.CurrentZone = 2;
		Account.CurrentMission = 3;
		// An unknown mission is ignored.
		Account.CurrentMission = 99;

		// Zone 2 holds missions 3 and 4, as checked below, so 3 is taken while 99 leaves the
		// mission at 3.
		Assert.Equal((2, 3), (Account.CurrentZone, Account.CurrentMission));
		Assert.Equal(2, Account.GetZone(2).ID);
		Assert.Null(Account.GetZone(99));
		Assert.Equal(new[] { 1, 2 }, Account.GetAllZones().Select(z => z.ID));
		Assert.Equal("Bandit Camp", Account.GetMission(2).Name);
		Assert.Equal(new[] { 3, 4 }, Account.GetAllMissionsForZone(2).Select(m => m.ID));
	}

	[Fact]
	public void OpenMapChest_SendsThenWaitsForTheCooldown()
	{
		// A chest time one second in the past makes the chest ready at once.
		Account.account.NextMapChest = ServerTime.Now.AddSeconds(-1);

		Account.OpenMapChest(false);
		// The second call lands inside the fresh four-hour cooldown, so only one OpenMapChest op
		// is expected.
		Account.OpenMapChest(false);

		Assert.False(Data<bool>(SentOne(GameClientOps.OpenMapChest)));
		Assert.Equal(ServerTime.Now.AddHours(4), Account.account.NextMapChest, TimeSpan.FromMinutes(1));
	}

	[Fact]
	public void OpenMapChest_LockedChestCosts100GemsOnConfirmElseOffersGems()
	{
		Account.account.NextMapChest = ServerTime.Now.AddSeconds(-1);
		Account.OpenMapChest(true);
		Account.Gems = 99;
		// Opening the locked chest only asked for confirmation; confirming with 99 of the 100 gems
		// offers the 1 gem short and spends nothing.
		Account.ConfirmOpeningLockedChest();
		Assert.Equal((1, 99), (Open<ModalGemOffer>().MissingGems, Account.Gems));
		Assert.Empty(Sent());

		Account.Gems = 100;
		// The confirmation window from OpenMapChest(true) is still open; with 100 gems it pays 100
		// - 100 = 0 and sends the op flagged true.
		Open<OpenLockedChestConfirmation>().OnConfirmTapped();

		Assert.Equal(0, Account.Gems);
		Assert.True(Data<bool>(SentOne(GameClientOps.OpenMapChest)));
		Assert.Equal(ServerTime.Now.AddHours(4), Account.account.NextMapChest, TimeSpan.FromMinutes(1));
	}

	[Fact]
	public void OpenCampaignChest_OpensACompletedMissionsChestOnce()
	{
		// Mission 1 has no chest, 3 is not completed, 99 does not exist.
		Assert.False(Account.CanOpenCampaignChest(1) || Account.CanOpenCampaignChest(3) || Account.CanOpenCampaignChest(99));
		Account.account.CampaignMissions.Add(2);
		Assert.True(Account.CanOpenCampaignChest(2));

		// Mission 3 is not completed, and the repeat for 2 finds its chest already opened.
		Account.OpenCampaignChest(3);
		Account.OpenCampaignChest(2);
		Account.OpenCampaignChest(2);

		Assert.Equal(2, Data<int>(SentOne(GameClientOps.OpenCampaignChest)));
		Assert.False(Account.CanOpenCampaignChest(2));
	}

	[Fact]
	public void StartMission_SendsTheTeam()
	{
		Assert.True(Account.StartMission(2, 1, 1, new List<CharacterData> { Hero(0), Hero(1) }));

		var data = Data<StartBattleRequestModel>(SentOne(GameClientOps.StartMission));
		Assert.Equal((2, 1, 1), (data.MissionId, data.Difficulty, data.BattleBoostID));
		Assert.Equal(new[] { Hero(0).CharacterGuid, Hero(1).CharacterGuid }, data.Team);
	}

	[Fact]
	public void StartMission_RefusesUnknownMissionOrFallenOrTrainingHero()
	{
		var team = new List<CharacterData> { Hero(0) };
		Assert.False(Account.StartMission(99, 1, 0, team));
		Hero(0).Kill();
		// A completion time an hour ahead keeps Hero(1) in training.
		Hero(1).CompletionTime = ServerTime.Now.AddHours(1);

		// The same team as above now fails because Hero(0) has fallen.
		Assert.False(Account.StartMission(2, 1, 0, team));
		Assert.False(Account.StartMission(2, 1, 0, new List<CharacterData> { Hero(1) }));
		Assert.Empty(Sent());
	}
}
