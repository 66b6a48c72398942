/*
 * Checks GameOperations in two directions: alliance and hero requests put client ops in the
 * capture with their data and priority, and server ops fed through Receive update Account, raise
 * GameOperations events or open windows. Event handlers are removed in finally blocks, so a
 * failing assert does not leave them on the static events.
 */
using System;
using System.Collections.Generic;
using TorlaNex.MightAndMayhem.Client.Data;
using TorlaNex.MightAndMayhem.Client.Models;
using Xunit;

public class AllianceAndHeroOpTests : GameTest
{
	/// <summary>
	/// Hero(0)'s guid in the fixture, as the CharacterModified test shows by replacing Hero(0)
	/// through it.
	/// </summary>
	static readonly Guid a1 = new Guid("00000000-0000-0000-0000-0000000000a1");

	[Fact]
	public void AllianceRequest_SendsTheArgumentAtSlowPriority()
	{
		GameOperations.RequestKickAllianceMember(2002);

		var op = SentOne(GameClientOps.AllincaeKickMember);
		// Alliance requests go at slow priority, with the member's account id as data.
		Assert.Equal(GameOpPriorities.slow, op.priority);
		Assert.Equal(2002, Data<int>(op));
	}

	[Fact]
	public void LeaveAlliance_ClearsTheAllianceSendsAndShowsTheMainMenu()
	{
		// Receiving AllianceData gives the account an alliance to leave.
		Receive(GameServerOps.AllianceData, new AllianceData());
		Account.account.AllianceGuid = Guid.NewGuid();
		Account.account.PendingAllianceId = 5;

		GameOperations.RequestLeaveAlliance();

		Assert.Null(Account.Alliance);
		Assert.Equal(Guid.Empty, Account.account.AllianceGuid);
		Assert.Equal(0, Account.account.PendingAllianceId);
		Assert.Null(SentOne(GameClientOps.LeaveAlliance).data);
		Assert.NotNull(Open<MainMenu>());
	}

	[Fact]
	public void AllianceMembership_RequestAndCancelRecordThePendingAlliance()
	{
		int events = 0;
		Action count = () => events++;
		GameOperations.OnAllianceMembershipRequestSent += count;
		GameOperations.OnAllianceMembershipRequestCanceled += count;
		try {
			// The request records its alliance id as pending; canceling sets it back to 0, and
			// each raises its own event.
			GameOperations.RequestAllianceMembership(new AllianceMembershipRequestModel { AllianceId = 7 });
			Assert.Equal(7, Account.account.PendingAllianceId);
			Assert.Equal(7, Data<AllianceMembershipRequestModel>(SentOne(GameClientOps.RequestAllianceMembership)).AllianceId);

			GameOperations.RequestCancelAllianceMembershipRequest();
			Assert.Equal(0, Account.account.PendingAllianceId);
			SentOne(GameClientOps.CancelAllianceMembershipRequest);
			Assert.Equal(2, events);
		}
		finally {
			GameOperations.OnAllianceMembershipRequestSent -= count;
			GameOperations.OnAllianceMembershipRequestCanceled -= count;
		}
	}

	[Fact]
	public void AllianceRewardOps_GrowAndShrinkTheUnclaimedListAndFoldOldCrates()
	{
		Receive(GameServerOps.AllianceData, new AllianceData());
		AllianceRewardDataModel received = null;
		Action<AllianceRewardDataModel> onReceived = r => received = r;
		GameOperations.OnAllianceRewardReceived += onReceived;
		try {
			// Each AllianceRewardAvailable adds one unclaimed reward under the player's account
			// id.
			Receive(GameServerOps.AllianceRewardAvailable, 0);
			Receive(GameServerOps.AllianceRewardAvailable, 0);
			Assert.Equal(2, Account.Alliance.UnclaimedRewards[Account.AccountID].Count);

			// Crates sent separately are folded into the chest: 2 standard character crates plus
			// the chest's 1 give 3, the premium item crate moves over, the chest becomes a crate
			// chest and Crates is cleared.
			var reward = new AllianceRewardDataModel { Crates = new AllianceRewardCratesModel { StandardCharacterCrates = 2, PremiumItemCrates = 1 } };
			reward.Chest.CharacterCrates = 1;
			// A received reward also takes one entry off the unclaimed list.
			Receive(GameServerOps.AllianceRewardReceived, reward);

			Assert.Single(Account.Alliance.UnclaimedRewards[Account.AccountID]);
			Assert.Equal(3, received.Chest.CharacterCrates);
			Assert.Equal(1, received.Chest.PremiumItemCrates);
			Assert.Equal(ChestTypes.Crates, received.Chest.ChestType);
			Assert.Null(received.Crates);
		}
		finally {
			GameOperations.OnAllianceRewardReceived -= onReceived;
		}
	}

	[Fact]
	public void CharacterModified_ReplacesTheHeroAndAddedAppendsOne()
	{
		Guid modified = Guid.Empty;
		Action<Guid> onModified = g => modified = g;
		GameOperations.OnCharacterModified += onModified;
		try {
			// With the same guid, Hero(0) is replaced in place and the event gets its guid.
			Receive(GameServerOps.CharacterModified, new CharacterData { CharacterGuid = a1, CharacterId = 1, Level = 4 });
			Assert.Equal(4, Hero(0).Level);
			Assert.Equal(a1, modified);

			var added = new CharacterData { CharacterGuid = Guid.NewGuid(), CharacterId = 3, Level = 1 };
			modified = Guid.Empty;
			// An added hero is appended, raises no modified event and becomes the barracks'
			// default target.
			Receive(GameServerOps.CharacterAdded, added);
			Assert.Equal(3, Account.account.CHaracters.Count);
			Assert.Equal(added.CharacterGuid, Hero(2).CharacterGuid);
			Assert.Equal(Guid.Empty, modified);
			Assert.Equal(added.CharacterGuid, BarracksMenu.DefaultCharacterTarget);
		}
		finally {
			GameOperations.OnCharacterModified -= onModified;
		}
	}

	[Fact]
	public void CharacterUpgraded_RemovesTheUsedItems()
	{
		var b2 = new Guid("00000000-0000-0000-0000-0000000000b2");

		// Only the items listed as removed are dropped; b3 stays.
		Receive(GameServerOps.CharacterUpgraded, new CharacterUpgradeResponseModel { RemovedItems = new List<Guid> { b2 } });

		Assert.False(Account.HasItem(b2));
		Assert.True(Account.HasItem(new Guid("00000000-0000-0000-0000-0000000000b3")));
	}

	[Fact]
	public void CharacterCrateOpened_ShowsTheCrate()
	{
		// The opened crate is shown as the single crate of a ModalCharacterCrate.
		Receive(GameServerOps.CharacterCrateOpened, new CharacterCrateDataModel { Character = new CharacterData { CharacterId = 3 } });

		var crate = Assert.Single(Open<ModalCharacterCrate>().Crates);
		Assert.Equal(3, crate.Character.CharacterId);
	}

	[Fact]
	public void CastleUpgraded_ShowsTheUnlockedHeroOnly()
	{
		// A castle upgrade without an unlocked hero opens no window.
		Receive(GameServerOps.CastleUpgraded, new CastleUpgradeDataModel());
		Assert.Null(Open<ModalUnlockedCharacters>());

		Receive(GameServerOps.CastleUpgraded, new CastleUpgradeDataModel { UnlockedCharacter = new CharacterData { CharacterId = 3 } });
		Assert.Equal(new List<int> { 3 }, Open<ModalUnlockedCharacters>().CharacterIds);
	}

	[Fact]
	public void HeroRequests_AreSentWithTheirData()
	{
		GameOperations.RequestBarracksDataForAccount(2002);
		GameOperations.RequestUpgradeCastle();
		GameOperations.RequestTrainFighter(a1);

		var ops = Sent();
		// The captured order puts the train op first, though it was requested last.
		Assert.Equal(new[] { GameClientOps.characterTrain, GameClientOps.accountBarracksDataForAccount, GameClientOps.castleUpgrade }, ops.ConvertAll(o => o.op));
		Assert.Equal(a1, Data<Guid>(ops[0]));
		Assert.Equal(2002, Data<int>(ops[1]));
		Assert.Equal(GameOpPriorities.Medium, ops[2].priority);
	}
}
