/*
 * Exercises the account's item operations: adding, finding and removing inventory items, upgrading
 * and selling them for gold, equipping and unequipping them on heroes, and opening item crates.
 * The three fixed guids name the fixture's items. Worn is equipped on hero 0 in slot 0, and Shield
 * and Staff are the only inventory items. Actions that need a choice open a modal and take effect
 * only when the confirming button is tapped. Every refused action must leave gold, gems, the
 * inventory and the sent ops unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorlaNex.MightAndMayhem.Client.Data;
using TorlaNex.MightAndMayhem.Client.Models;
using Xunit;

public class ItemTests : GameTest
{
	static readonly Guid Worn = new Guid("00000000-0000-0000-0000-0000000000b1");
	static readonly Guid Shield = new Guid("00000000-0000-0000-0000-0000000000b2");
	static readonly Guid Staff = new Guid("00000000-0000-0000-0000-0000000000b3");

	[Fact]
	public void Inventory_AddsACopyFindsAndRemovesIt()
	{
		var item = new ItemData { ItemGuid = Guid.NewGuid(), ItemId = 1, ItemLevel = 1 };
		Guid removed = Guid.Empty;
		Action<Guid> onRemoved = g => removed = g;

		Assert.True(Account.AddItem(item));
		// Changing the caller's object after adding it must not alter the stored item, which keeps
		// level 1, so AddItem stores a copy.
		item.ItemLevel = 9;
		Assert.True(Account.HasItem(1));
		Assert.Equal(1, Account.GetItem(item.ItemGuid).ItemLevel);
		// GetItem also searches heroes' equipped items and returns the very object held in the
		// slot.
		Assert.Same(Hero(0).EQuippedItems[0], Account.GetItem(Worn));

		Account.ItemRemoved += onRemoved;
		Assert.True(Account.RemoveItem(item.ItemGuid));
		Account.ItemRemoved -= onRemoved;
		Assert.Equal(item.ItemGuid, removed);
		Assert.False(Account.HasItem(item.ItemGuid));
		Assert.False(Account.HasItem(1));
		// A second remove of the same guid finds nothing and returns false.
		Assert.False(Account.RemoveItem(item.ItemGuid));
	}

	[Fact]
	public void UpgradeItem_PaysTheDiscountedGoldAndSends()
	{
		Assert.True(Account.UpgradeItem(Staff));

		// Level 2 costs 300 gold, less the 20% gold upgrade sale.
		Assert.Equal(760, Account.Gold);
		Assert.Equal(Staff, Data<Guid>(SentOne(GameClientOps.itemUpgrade)));
	}

	[Fact]
	public void SellItem_CreditsGoldRemovesTheItemAndSends()
	{
		Assert.True(Account.SellItem(Staff));

		// Staff sells for 70 gold, 1000 to 1070.
		Assert.Equal(1070, Account.Gold);
		Assert.False(Account.HasItem(Staff));
		Assert.Equal(Staff, Data<Guid>(SentOne(GameClientOps.itemSell)));

		// Worn gear is sold off its hero.
		var worn = Hero(0).EQuippedItems[0].ItemGuid;
		Assert.True(Account.SellItem(worn));
		Assert.Null(Account.GetItem(worn));
	}

	[Fact]
	public void MassSellItem_CreditsEveryItemAndSendsOneBatch()
	{
		var worn = Hero(0).EQuippedItems[0].ItemGuid;
		Assert.True(Account.MassSellItem(new List<Guid> { Shield, Staff, worn }));

		// The batch credits 110 gold in total, Staff's 70 plus 40 for Shield and the worn item,
		// and removes the worn item from its hero as well.
		Assert.Equal(1110, Account.Gold);
		Assert.Empty(Account.account.ITems);
		Assert.Null(Account.GetItem(worn));
		Assert.Equal(new[] { Shield, Staff, worn }, Data<List<Guid>>(SentOne(GameClientOps.itemMassSell)));
	}

	[Fact]
	public void ItemOps_RefuseUnownedOrUnknownItem()
	{
		// Item id 99 is accepted into the inventory but has no item data, so upgrading or selling
		// it is refused.
		var unknown = new ItemData { ItemGuid = Guid.NewGuid(), ItemId = 99, ItemLevel = 1 };
		Account.AddItem(unknown);

		foreach (var guid in new[] { Guid.NewGuid(), unknown.ItemGuid }) {
			Assert.False(Account.UpgradeItem(guid));
			Assert.False(Account.SellItem(guid));
			Assert.False(Account.MassSellItem(new List<Guid> { guid }));
		}
		Assert.Equal(1000, Account.Gold);
		Assert.True(Account.HasItem(unknown.ItemGuid));
		Assert.Empty(Sent());
	}

	[Fact]
	public void UpgradeItem_RefusesWithTooLittleGold()
	{
		Account.Gold = 100;

		Assert.False(Account.UpgradeItem(Staff));
		Assert.Equal(100, Account.Gold);
		// An upgrade costs 240 gold and only 100 are held, so it is refused with a gold alert and
		// nothing is spent.
		Assert.Equal("2385 (<sprite name=\"Gold\">)", Open<ModalPushAlert>().Text.text);
		Assert.Empty(Sent());
	}

	[Fact]
	public void MassSellItem_RefusesABatchWithABadItem()
	{
		// Mass selling is all or nothing: one unknown guid refuses the whole batch, so Shield
		// stays and no gold is credited.
		Assert.False(Account.MassSellItem(new List<Guid> { Shield, Guid.NewGuid() }));

		Assert.Equal(1000, Account.Gold);
		Assert.True(Account.HasItem(Shield));
		Assert.Empty(Sent());
	}

	[Fact]
	public void EquipItem_ConfirmedPutsTheItemInTheSlotAndSends()
	{
		Guid hero = Hero(1).CharacterGuid;
		Account.EquipItem(Shield, hero, 0);
		// EquipItem only opens a confirmation; tapping its confirm button performs the move and
		// sends the op.
		Tap("2390");

		Assert.Equal(Shield, Hero(1).EQuippedItems[0].ItemGuid);
		Assert.False(Account.HasItem(Shield));
		var request = Data<EquipItemRequestModel>(SentOne(GameClientOps.itemEquip));
		Assert.Equal((Shield, hero, 0), (request.ItemGuid, request.CharacterGuid, request.ItemSlot));
	}

	[Fact]
	public void UnequipItem_ConfirmedPaysGemsEmptiesTheSlotAndSends()
	{
		Guid hero = Hero(0).CharacterGuid;
		Account.UnequipItem(hero, 0);
		Tap("2396");

		// Unequipping costs 5 gems, 100 to 95, and leaves the slot holding an item with an empty
		// guid.
		Assert.Equal(95, Account.Gems);
		Assert.Equal(Guid.Empty, Hero(0).EQuippedItems[0].ItemGuid);
		var request = Data<UnequipItemRequestModel>(SentOne(GameClientOps.itemUnequip));
		Assert.Equal((hero, 0), (request.CharacterGuid, request.ItemSlot));
	}

	[Fact]
	public void EquipItem_RefusesASecondItemOfAWornType()
	{
		var copy = new ItemData { ItemGuid = Guid.NewGuid(), ItemId = 1, ItemLevel = 1 };
		Account.AddItem(copy);
		// Hero 0 already wears an item of type 1, so a second one is refused with an alert and
		// nothing moves.
		Account.EquipItem(copy.ItemGuid, Hero(0).CharacterGuid, 0);

		Assert.Equal("2388", Open<ModalAlert>().Title.text);
		Tap("OK");
		Assert.Equal(Worn, Hero(0).EQuippedItems[0].ItemGuid);
		Assert.True(Account.HasItem(copy.ItemGuid));
		Assert.Empty(Sent());
	}

	[Fact]
	public void EquipAndUnequip_RefuseASlotBeyondTheHerosSlots()
	{
		// Appending an extra item to hero 0's list does not make slot 1 valid, so the slot limit
		// comes from the hero rather than from the list's length.
		Hero(0).EQuippedItems.Add(new ItemData { ItemGuid = Guid.NewGuid(), ItemId = 2, ItemLevel = 1 });

		Account.EquipItem(Shield, Hero(1).CharacterGuid, 1);
		Account.UnequipItem(Hero(0).CharacterGuid, 1);

		// Out-of-range slots are refused silently, without a confirmation modal.
		Assert.Null(Open<ModalAlert>());
		Assert.True(Account.HasItem(Shield));
	}

	[Fact]
	public void UnequipItem_RefusesWithTooFewGems()
	{
		// Four gems are below the unequip cost of 5, so no confirmation opens and the item stays.
		Account.Gems = 4;
		Account.UnequipItem(Hero(0).CharacterGuid, 0);

		Assert.Null(Open<ModalAlert>());
		Assert.Equal(Worn, Hero(0).EQuippedItems[0].ItemGuid);
		Assert.Equal(4, Account.Gems);
	}

	[Fact]
	public void PurchaseItemCrate_UsesAFreeCrateFirstThenPaysGems()
	{
		Account.account.StandardItemCrates = 1;

		// The free crate is used first and costs no gems; the second opening pays 30 gems, 100 to
		// 70.
		Assert.True(Account.PurchaseItemCrate(ItemCrateTypes.Standard));
		Assert.Equal(100, Account.Gems);
		Assert.True(Account.PurchaseItemCrate(ItemCrateTypes.Standard));

		Assert.Equal(0, Account.account.StandardItemCrates);
		Assert.Equal(70, Account.Gems);
		var ops = Sent();
		Assert.Equal(2, ops.Count(o => o.op == GameClientOps.itemPurchaseItemCrate && Data<int>(o) == (int)ItemCrateTypes.Standard));
	}
}
