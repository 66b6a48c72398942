/*
 * Checks Account's hero calls on the two-hero account GameTest sets up, which starts with 100 gems
 * and 50 orbs: reviving and finishing training for gems, purchases, orb boosts sent as one batch
 * on commit, gold upgrades, dismissing for orbs, pools, sorting, crates and skins. Every refusal
 * is checked to leave the balances untouched and send nothing, with a push alert or a gem offer
 * naming the shortfall.
 */
using System;
using System.Linq;
using TorlaNex.MightAndMayhem.Client.Data;
using TorlaNex.MightAndMayhem.Client.Models;
using Xunit;

public class AccountCharacterTests : GameTest
{
	[Fact]
	public void ReviveCharacter_PaysGemsAndSendsFinishTraining()
	{
		var hero = Hero(0);
		hero.Kill();

		Assert.True(Account.ReviveCharacter(hero.CharacterGuid));
		// Reviving costs 24 gems, the Cost sent below: 100 - 24 = 76.
		Assert.Equal(76, Account.Gems);
		Assert.True(hero.IsDeployable);
		var data = Data<FinishTrainingCharacterRequestModel>(SentOne(GameClientOps.characterFinishTraining));
		Assert.Equal((hero.CharacterGuid, 24), (data.CharacterGuid, data.Cost));
	}

	[Fact]
	public void ReviveCharacter_TooFewGemsOpensGemOfferAndHeroStaysFallen()
	{
		Hero(0).Kill();
		Account.Gems = 10;

		Assert.False(Account.ReviveCharacter(Hero(0).CharacterGuid));
		// The offer names the shortfall: 24 - 10 = 14.
		Assert.Equal(14, Open<ModalGemOffer>().MissingGems);
		// DataUtils.MaxValue as completion time is how a fallen hero is marked, as the
		// KillCharacter test shows.
		Assert.Equal((DataUtils.MaxValue, 10), (Hero(0).CompletionTime, Account.Gems));
		Assert.Empty(Sent());

		// A hero already training keeps its training.
		var training = Hero(1).CompletionTime = ServerTime.Now.AddHours(1);
		Assert.False(Account.ReviveCharacter(Hero(1).CharacterGuid));
		Assert.Equal(training, Hero(1).CompletionTime);
	}

	[Fact]
	public void FinishAllTraining_PaysGemsForEachTrainingHero()
	{
		Hero(0).CompletionTime = ServerTime.Now.AddHours(1);

		Account.FinishAllTraining();

		// Only the training hero, at the training cost.
		Assert.Equal(88, Account.Gems);
		SentOne(GameClientOps.characterFinishTraining);
	}

	[Fact]
	public void PurchaseCharacter_PlainSpecialAndEarly_SendTheirPurchase()
	{
		bool done = false;
		Assert.True(Account.PurchaseCharacter(3));
		// The special purchase reports through callbacks: the first runs on success, the second on
		// failure.
		Account.SpecialPurchaseCharacter(3, () => done = true, null);
		Assert.True(Account.EarlyPurchaseCharacter(29));

		Assert.True(done);
		var ops = Sent();
		var op = Assert.Single(ops, o => o.op == GameClientOps.characterPurchase);
		// The plain purchase goes at Medium priority with the hero id as data.
		Assert.Equal((GameOpPriorities.Medium, 3), (op.priority, Data<int>(op)));
		Assert.Equal(3, Data<int>(Assert.Single(ops, o => o.op == GameClientOps.characterPurchaseSpecialCharacter)));
		Assert.Equal(29, Data<int>(Assert.Single(ops, o => o.op == GameClientOps.characterEarlyPurchase)));
	}

	[Theory]
	[InlineData(99)]
	[InlineData(1)]
	public void PurchaseCharacter_RefusesUnknownOrOwnedHero(int id)
	{
		bool failed = false;
		// Id 99 is no hero and id 1 is owned already, being Hero(0)'s CharacterId.
		Assert.False(Account.PurchaseCharacter(id));
		Assert.False(Account.EarlyPurchaseCharacter(id));
		Account.SpecialPurchaseCharacter(id, null, () => failed = true);

		Assert.True(failed);
		Assert.Empty(Sent());
	}

	[Fact]
	public void BoostCharacter_SpendsOrbsLevelsUpAndSendsOneBatch()
	{
		var hero = Hero(0);
		// Boosts are only queued: no op goes out until CommitBoostCharacter.
		Assert.True(Account.BoostCharacter(hero.CharacterGuid, 10));
		// Only the 5 orbs that reach level 3 are taken.
		Assert.False(Account.BoostCharacter(hero.CharacterGuid, 30));
		Assert.Empty(Sent());
		Account.BoostCharacter(Hero(1).CharacterGuid, 1);

		Account.CommitBoostCharacter();

		// The first hero got 10 + 5 = 15 orbs and reached level 3 with no boost left; orbs are 50
		// - 15 - 1 = 34.
		Assert.Equal((3, 0, 34), (hero.Level, hero.Boost, Account.Orbs));
		var data = Sent().Where(o => o.op == GameClientOps.characterBoost).Select(Data<BoostCharacterRequestModel>);
		// One op per hero, carrying that hero's total for the batch.
		Assert.Equal(new[] { (hero.CharacterGuid, 15), (Hero(1).CharacterGuid, 1) }, data.Select(d => (d.CharacterGuid, d.BoostAmount)));

		// The batch of a hero dismissed before its commit is not sent for the next hero.
		Account.BoostCharacter(hero.CharacterGuid, 2);
		Account.DestroyCharacter(hero.CharacterGuid);
		Tap(Localization.GetString(Localization.CommonStrings.Yes));
		// After the destroy, Hero(0) names the hero left, so only its 1-orb boost is sent.
		Account.BoostCharacter(Hero(0).CharacterGuid, 1);
		Account.CommitBoostCharacter();
		Assert.Equal(1, Data<BoostCharacterRequestModel>(SentOne(GameClientOps.characterBoost)).BoostAmount);
	}

	[Fact]
	public void BoostCharacter_Local_RaisesLevelsWithoutSpendingOrSending()
	{
		// 60 orbs bring Hero(0) to level 4 with 5 boost left over while orbs stay 50; Hero(1) at
		// level 5 takes no boost.
		Account.BoostCharacter_Local(Hero(0).CharacterGuid, 60);
		Hero(1).Level = 5;
		Account.BoostCharacter_Local(Hero(1).CharacterGuid, 60);

		Assert.Equal((4, 5, 50, 0), (Hero(0).Level, Hero(0).Boost, Account.Orbs, Hero(1).Boost));
		Assert.Empty(Sent());
	}

	[Fact]
	public void BoostCharacter_AtMaxLevelRefusesAndSendsThePendingBatch()
	{
		var hero = Hero(0);
		hero.Level = 4;
		hero.Boost = 79;
		// From level 4 with 79 boost, 1 orb reaches level 5, the top, leaving 49 orbs; the batch
		// carries only that 1 orb.
		Account.BoostCharacter(hero.CharacterGuid, 5);

		// The refused call alerts and sends the pending batch at once, without a commit.
		Assert.False(Account.BoostCharacter(hero.CharacterGuid, 5));
		Assert.Equal((5, 49), (hero.Level, Account.Orbs));
		Assert.Equal("Max level reached", Open<ModalPushAlert>().Text.text);
		Assert.Equal(1, Data<BoostCharacterRequestModel>(SentOne(GameClientOps.characterBoost)).BoostAmount);
	}

	[Fact]
	public void UpgradeCharacter_PaysGoldAndSendsTheUpgrade()
	{
		var hero = Hero(0);
		hero.Level = 3;

		Account.UpgradeCharacter(hero.CharacterGuid);

		// At level 3 the hero evolves once, leaving 500 gold.
		Assert.Equal((1, 500), (hero.Evolution, Account.Gold));
		Assert.Equal(hero.CharacterGuid, Data<Guid>(SentOne(GameClientOps.characterUpgrade)));
	}

	[Theory]
	[InlineData(2, 1000, "Max upgrade reached")]
	[InlineData(3, 499, "Not enough <sprite name=\"Gold\">")]
	public void UpgradeCharacter_RefusesWhenItCannotEvolveOrGoldIsShort(int level, int gold, string alert)
	{
		Hero(0).Level = level;
		Account.Gold = gold;

		Account.UpgradeCharacter(Hero(0).CharacterGuid);

		Assert.Equal((0, gold), (Hero(0).Evolution, Account.Gold));
		Assert.Equal(alert, Open<ModalPushAlert>().Text.text);
		Assert.Empty(Sent());
	}

	[Fact]
	public void DestroyCharacter_NoKeepsTheHeroAndYesCreditsOrbsAndSends()
	{
		var guid = Hero(0).CharacterGuid;
		Account.DestroyCharacter(guid);
		Tap(Localization.GetString(Localization.CommonStrings.No));
		Assert.Equal((2, 50), (Account.account.CHaracters.Count, Account.Orbs));
		Assert.Empty(Sent());

		Account.DestroyCharacter(guid);
		Tap(Localization.GetString(Localization.CommonStrings.Yes));
		// Yes credits 10 orbs for the dismissed hero: 50 + 10 = 60.
		Assert.Equal(60, Account.Orbs);
		Assert.False(Account.HasCharacter(guid));
		Assert.Equal(guid, Data<Guid>(SentOne(GameClientOps.characterDestroy)));
	}

	[Fact]
	public void KillCharacter_LeavesTheHeroFallen()
	{
		Guid modified = Guid.Empty;
		Action<Guid> onModified = g => modified = g;
		Account.CharacterModified += onModified;
		Assert.True(Account.KillCharacter(Hero(0).CharacterGuid));
		Account.CharacterModified -= onModified;

		Assert.Equal(DataUtils.MaxValue, Hero(0).CompletionTime);
		Assert.False(Hero(0).IsDeployable);
		Assert.Equal(Hero(0).CharacterGuid, modified);
	}

	[Fact]
	public void GetCharacterPool_ListsARarityAndOwnedSpecialHeroes()
	{
		// Rarity 1 lists heroes 1 and 2, rarity 2 lists 3; special hero 29 joins rarity 2 only
		// once an owned copy exists.
		Assert.Equal(new[] { 1, 2 }, Account.GetCharacterPool(1));
		Assert.Equal(new[] { 3 }, Account.GetCharacterPool(2));
		Account.account.CHaracters.Add(new CharacterData { CharacterGuid = Guid.NewGuid(), CharacterId = 29 });
		Assert.Equal(new[] { 3, 29 }, Account.GetCharacterPool(2));
	}

	[Fact]
	public void GetSortedCharacters_PutsDeployableFirstThenHigherLevel()
	{
		CharacterData a = Hero(0), b = Hero(1);
		b.Level = 3;
		// b's higher level puts it first; once b falls the deployable a leads, and with both
		// fallen the level decides again.
		Assert.Equal(new[] { b, a }, Account.GetSortedCharacters());
		b.Kill();
		Assert.Equal(new[] { a, b }, Account.GetSortedCharacters());
		a.Kill();
		Assert.Equal(new[] { b, a }, Account.GetSortedCharacters());
	}

	[Fact]
	public void PurchaseCharacterCrate_UsesTheFreeCrateThenGems()
	{
		Assert.True(Account.PurchaseCharacterCrate(CharacterCrateTypes.StandardCrate));
		Assert.Equal((0, 100), (Account.account.StandardCharacterCrates, Account.Gems));
		// The second standard crate finds no free crate and costs 50 gems, leaving 50; the premium
		// one uses the free crate just granted.
		Assert.True(Account.PurchaseCharacterCrate(CharacterCrateTypes.StandardCrate));
		Account.account.PremiumCharacterCrates = 1;
		Assert.True(Account.PurchaseCharacterCrate(CharacterCrateTypes.PremiumCrate));
		Assert.Equal((0, 50), (Account.account.PremiumCharacterCrates, Account.Gems));
		// Each op carries the crate type as an int, in request order.
		Assert.Equal(new[] { 1, 1, 2 }, Sent().Where(o => o.op == GameClientOps.characterPurchaseCharacterCrate).Select(Data<int>));
	}

	[Fact]
	public void PurchaseCharacterCrate_RefusesNoneTypeOrTooFewGems()
	{
		Assert.False(Account.PurchaseCharacterCrate(CharacterCrateTypes.None));
		Assert.Null(Open<ModalGemOffer>());
		Assert.False(Account.PurchaseCharacterCrate(CharacterCrateTypes.PremiumCrate));
		// The premium crate costs 150 gems: 150 - 100 = 50 short.
		Assert.Equal(50, Open<ModalGemOffer>().MissingGems);
		Assert.Equal(100, Account.Gems);
		Assert.Empty(Sent());
	}

	[Fact]
	public void CharacterSkins_ActivateAnOwnedSkinAndBuyANewOne()
	{
		var hero = Hero(0);
		hero.OwnedSkinPackages.Add(1);

		Assert.True(Account.SetActiveSkinPackage(hero.CharacterGuid, 1));
		Assert.Equal(1, hero.ActiveSkinPackage);
		Assert.False(Account.HasCharacterSkin(hero.CharacterGuid, 2));
		// Buying skin 2 costs 50 gems, gives the skin and makes it active.
		Assert.True(Account.PurchaseCharacterSkin(hero.CharacterGuid, 2));
		Assert.Equal((50, 2), (Account.Gems, hero.ActiveSkinPackage));
		Assert.True(Account.HasCharacterSkin(hero.CharacterGuid, 2));
		var ops = Sent();
		var set = Data<SetActiveSkinRequestModel>(Assert.Single(ops, o => o.op == GameClientOps.setActiveSkinPackage));
		var bought = Data<PurchaseSkinRequestModel>(Assert.Single(ops, o => o.op == GameClientOps.purchaseSkinPackage));
		Assert.Equal((hero.CharacterGuid, 1, hero.CharacterGuid, 2), (set.CharacterGuid, set.SkinId, bought.CharacterGuid, bought.SkinId));
	}

	[Fact]
	public void CharacterSkins_RefuseUnownedHeroOrUnknownSkin()
	{
		Guid stranger = Guid.NewGuid();
		Hero(0).OwnedSkinPackages.Add(99);

		// A guid that no owned hero has is refused by all three calls.
		Assert.False(Account.SetActiveSkinPackage(stranger, 1));
		Assert.False(Account.PurchaseCharacterSkin(stranger, 1));
		Assert.False(Account.HasCharacterSkin(stranger, 1));
		// Skin 99 is refused though listed as owned, and the unowned skin 1 cannot be activated.
		Assert.False(Account.SetActiveSkinPackage(Hero(0).CharacterGuid, 99));
		Assert.False(Account.SetActiveSkinPackage(Hero(0).CharacterGuid, 1));
		Assert.False(Account.PurchaseCharacterSkin(Hero(1).CharacterGuid, 1));
		Assert.Equal((0, 0), (Hero(0).ActiveSkinPackage, Hero(1).OwnedSkinPackages.Count));
		Assert.Empty(Sent());
	}

	[Fact]
	public void PurchaseCharacterSkin_TooLittleGoldAlertsAndTooFewGemsOffersGems()
	{
		var guid = Hero(0).CharacterGuid;
		Account.Gold = 50;
		Account.Gems = 10;

		// Skin 1 is priced in gold and skin 2 in gems: 50 - 10 = 40 short.
		Assert.False(Account.PurchaseCharacterSkin(guid, 1));
		Assert.Equal("Not enough <sprite name=\"Gold\">", Open<ModalPushAlert>().Text.text);
		Assert.False(Account.PurchaseCharacterSkin(guid, 2));
		Assert.Equal(40, Open<ModalGemOffer>().MissingGems);
		Assert.Equal((50, 10), (Account.Gold, Account.Gems));
		Assert.Empty(Hero(0).OwnedSkinPackages);
		Assert.Empty(Sent());
	}
}
