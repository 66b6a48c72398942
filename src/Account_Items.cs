/*
 * Keeps the account's loose items and the items worn by its characters in step with the player's
 * actions, changing local state first and then sending the matching GameOperations request.
 * GetItem is the shared lookup: it searches the loose list, then every character's EQuippedItems,
 * so upgrade, sell and equip also reach worn items. Equip and unequip run in two steps. The first
 * call validates and stores its arguments in static confirm fields, then shows a modal whose
 * confirm button calls ConfirmEquipItem or ConfirmUnequipItem, which read those fields. Gold and
 * Gems are spent through their setters, so the currency events fire.
 */
using TorlaNex.MightAndMayhem.Client.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class Account // From Account.cs
{
    #region Items

    public static event Action<ItemData> ItemAdded;
    public static event Action<Guid> ItemRemoved;

    public static bool AddItem (ItemData item)
    {
        // Stores and announces a new ItemData built from the argument rather than the argument
        // itself. This method always returns true.
        ItemData newItem = new ItemData (item);
        account.ITems.Add (newItem);

        if (ItemAdded != null)
        {
            ItemAdded.Invoke (newItem);
        }

        return true;
    }

    public static bool RemoveItem (Guid itemGuid)
    {
        // Only the first entry with this guid is removed. The method returns false, with no event,
        // when the loose list has no match, and that includes items that are only worn.
        int index = -1;
        int i = 0;
        foreach (ItemData item in account.ITems)
        {
            if (item.ItemGuid == itemGuid)
            {
                index = i;
                break;
            }
            i++;
        }

        if (index < 0)
        {
            return false;
        }

        account.ITems.RemoveAt (index);

        if (ItemRemoved != null)
        {
            ItemRemoved.Invoke (itemGuid);
        }

        return true;
    }

    public static bool HasItem (int itemId)
    {
        // A null list counts as owning nothing. This overload matches by ItemId, the
        // GameMetadata.Items key, so any copy of that item counts; the Guid overload matches one
        // entry. Neither overload searches worn items, unlike GetItem.
        if (account.ITems == null)
            return false;

        foreach (var item in account.ITems)
        {
            if (item.ItemId == itemId)
            {
                return true;
            }
        }

        return false;
    }

    public static bool HasItem (Guid itemGuid)
    {
        if (account.ITems == null)
            return false;

        foreach (var item in account.ITems)
        {
            if (item.ItemGuid == itemGuid)
            {
                return true;
            }
        }

        return false;
    }

    public static ItemData GetItem (Guid itemGuid)
    {
        // A null loose list returns null at once, before worn items are searched. Loose items are
        // checked first. Characters with a null EQuippedItems are skipped, and the first match in
        // list order wins.
        if (account.ITems == null)
            return null;

        foreach (var item in account.ITems)
        {
            if (item.ItemGuid == itemGuid)
            {
                return item;
            }
        }

        foreach (var character in account.CHaracters)
        {
            if (character.EQuippedItems == null)
            {
                continue;
            }

            foreach (ItemData item in character.EQuippedItems)
            {
                if (item.ItemGuid == itemGuid)
                {
                    return item;
                }
            }
        }

        return null;
    }

    public static bool UpgradeItem (Guid itemGuid)
    {
        var account_item = GetItem (itemGuid);
        if (account_item == null)
        {
            Debug.LogErrorFormat ("Account.UpgradeItem : Account does not own Item [{0}].", itemGuid);
            return false;
        }

        if (!GameMetadata.Items.ContainsKey (account_item.ItemId))
        {
            Debug.LogErrorFormat ("Account.UpgradeItem : Invalid Item ID [{0}] - No Item exists with this ID.", account_item.ItemId);
            return false;
        }

        Item gameItem = GameMetadata.Items [account_item.ItemId];

        // The upgrade cost for the item's current level goes through the GoldUpgrade sale
        // adjustment before the gold check. The gold is taken locally before the server request.
        int cost = GameMetadata.GetCostAdjustmentForSaleType (SaleTypes.GoldUpgrade, gameItem.GetUpgradeCost (account_item.ItemLevel));

        if (Gold < cost)
        {
            ModalPushAlert.ShowAlert (Localization.GetString (2385, DisplayUtils.GetCurrencyIcon (TorlaNex.MightAndMayhem.Client.Models.CurrencyTypes.Gold)));
            return false;
        }

        Gold -= cost;

        GameOperations.RequestUpgradeItem (itemGuid);

		Analytics.EGGLog ("item_upgrade", -cost, gameItem.ID);

        return true;
    }

    /// <summary>
    /// Items found only on a character are sold too: the worn copy leaves its slot.
    /// </summary>
    public static bool SellItem (Guid itemGuid)
    {
        var item = GetItem (itemGuid);
        if (item == null)
        {
            Debug.LogErrorFormat ("Account.SellItem : Account does not own Item [{0}].", itemGuid);
            return false;
        }

        if (!GameMetadata.Items.ContainsKey (item.ItemId))
        {
            Debug.LogErrorFormat ("Account.SellItem : Invalid Item ID [{0}] - No Item exists with this ID.", item.ItemId);
            return false;
        }

        var item_meta = GameMetadata.Items [item.ItemId];
        // The sell value depends on the item's level. Gold is credited before the item is dropped
        // from the loose list and from any slot that holds it.
        int value = item_meta.GetSellValue (item.ItemLevel);
        Gold += value;

		Analytics.EGGLog ("item_recycle", value, item_meta.ID);

		// RemoveItem returns false without any change for a worn-only item, so RemoveEquippedItem
		// is what clears such an item from its slot.
		RemoveItem(itemGuid);
		RemoveEquippedItem(item);

        GameOperations.RequestSellItem (itemGuid);

        return true;
    }

    public static bool MassSellItem (List<Guid> itemGuids)
    {
        // Every guid is validated in a first pass before anything changes, so one unknown guid or
        // ItemId rejects the whole list and nothing is sold. The second pass credits gold and
        // removes each item in turn, and a single RequestMassSellItems call then carries the full
        // list.
        foreach (var guid in itemGuids)
        {
            var item = GetItem (guid);
            if (item == null)
            {
                Debug.LogErrorFormat ("Account.SellItem : Account does not own Item [{0}].", guid);
                return false;
            }

            if (!GameMetadata.Items.ContainsKey (item.ItemId))
            {
                Debug.LogErrorFormat ("Account.SellItem : Invalid Item ID [{0}] - No Item exists with this ID.", item.ItemId);
                return false;
            }
        }

        foreach (var guid in itemGuids)
        {
            var item = GetItem (guid);
            var item_meta = GameMetadata.Items [item.ItemId];
            int value = item_meta.GetSellValue (item.ItemLevel);

            Gold += value;
			RemoveItem(guid);
			RemoveEquippedItem(item);

			Analytics.EGGLog ("item_recycle", value, item_meta.ID);
        }

		GameOperations.RequestMassSellItems (itemGuids);

		return true;
    }

    /// <summary>
    /// Empties the slot of a character that wears this item, as an unequip does.
    /// </summary>
    static void RemoveEquippedItem (ItemData item)
    {
        foreach (var character in account.CHaracters)
        {
            // IndexOf finds the slot that holds this entry. The slot is set to an empty ItemData
            // rather than removed, so the list keeps its length and the other slot indexes stay
            // put. Every character holding the entry is cleared and announced.
            int slot = character.EQuippedItems == null ? -1 : character.EQuippedItems.IndexOf (item);
            if (slot < 0)
                continue;

            character.EQuippedItems [slot] = new ItemData ();

            if (CharacterEquipmentModified != null)
            {
                CharacterEquipmentModified.Invoke (character.CharacterGuid);
            }
        }
    }

    public static void EquipItem (Guid itemGuid, Guid characterGuid, int itemSlot)
    {
        var account_item = GetItem (itemGuid);
        if (account_item == null)
        {
            Debug.LogErrorFormat ("Account.EquipItem : Account does not own Item [{0}].", itemGuid);
            return;
        }

        if (!GameMetadata.Items.ContainsKey (account_item.ItemId))
        {
            Debug.LogErrorFormat ("Account.EquipItem : Invalid Item ID [{0}] - No Item exists with this ID.", account_item.ItemId);
            return;
        }

        var character = GetCharacterByGuid (characterGuid);
        if (character == null)
        {
            Debug.LogErrorFormat ("Account.EquipItem : Invalid Character ID [{0}] - Account does not own a Character with this ID.", characterGuid);
            return;
        }

		// The slot list is padded to three entries so slots 0 to 2 can be indexed; a null list
		// becomes three empty ItemData. The slot must then be at most 2 and below the character's
		// ItemSlots(). For example, with ItemSlots() returning 2, slot 2 is refused.
		if (character.EQuippedItems == null)
			character.EQuippedItems = new List<ItemData> ();

		while(character.EQuippedItems.Count < 3)
			character.EQuippedItems.Add (new ItemData ());

		if (itemSlot > 2 || itemSlot >= character.ItemSlots ())
		{
			Debug.LogError ("Account.EquipItem : Invalid Item Slot [" + itemSlot + "].");
			return;
		}

        // The duplicate check compares ItemId, not guid, over non-empty slots. A character
        // therefore cannot wear two items of the same kind, and re-equipping an instance it
        // already wears is also refused.
        bool isAlreadyEquipped = false;
        foreach (var equippedItem in character.EQuippedItems)
        {
            if (equippedItem == null || equippedItem.ItemGuid == System.Guid.Empty)
            {
                continue;
            }

            if (equippedItem.ItemId != account_item.ItemId)
                continue;

            isAlreadyEquipped = true;
        }
        if (isAlreadyEquipped)
        {
            ModalAlert.ShowAlert (Localization.GetString(2388), 
				Localization.GetString(2389), 
				(Action)null);
            return;
        }

        // The arguments are kept in static fields for ConfirmEquipItem, which runs later from the
        // modal. Each EquipItem call overwrites the previous values.
        confirmEquip_CharacterId = characterGuid;
        confirmEquip_ItemId = itemGuid;
        confirmEquip_ItemSlot = itemSlot;

        // A slot counts as occupied only when its entry is non-null and its ItemId is a
        // GameMetadata.Items key. Both branches offer the same confirm action and differ only in
        // the dialog text.
        if (character.EQuippedItems[itemSlot] != null && GameMetadata.Items.ContainsKey (character.EQuippedItems[itemSlot].ItemId))
        {
            var options = new Dictionary<string, Action> ();
			options.Add (Localization.GetString(2390), ConfirmEquipItem);
			options.Add (Localization.GetString(Localization.CommonStrings.Cancel), null);
			ModalAlert.ShowAlert (Localization.GetString(2392), 
				Localization.GetString(2393, character.EQuippedItems [itemSlot].GetLocalizedName(), account_item.GetLocalizedName()), options);
        }
        else
        {
            var options = new Dictionary<string, Action> ();
			options.Add (Localization.GetString(2390), ConfirmEquipItem);
			options.Add (Localization.GetString(Localization.CommonStrings.Cancel), null);
			ModalAlert.ShowAlert (Localization.GetString(2394), 
				Localization.GetString(2395, account_item.GetLocalizedName()), options);
        }
    }

    public static void ConfirmEquipItem ()
    {
        var character = GetCharacterByGuid (confirmEquip_CharacterId);

        if (character == null)
            return;

        // The item is copied into a new ItemData in the slot before RemoveItem drops it from the
        // loose list. Whatever the slot held before is written over.
        var itemClone = new ItemData (GetItem (confirmEquip_ItemId));
        character.EQuippedItems [confirmEquip_ItemSlot] = itemClone;

        Analytics.EGGLog ("equipment_equip", itemClone.ItemId);

        RemoveItem (confirmEquip_ItemId);

        if (CharacterEquipmentModified != null)
        {
            CharacterEquipmentModified.Invoke (confirmEquip_CharacterId);
        }

        Analytics.LogEvent("Item", "Equipped", GameMetadata.Items[itemClone.ItemId].Name, 0);
        
		// The server request goes last, after the local slot, inventory and event updates.
		GameOperations.RequestEquipItem (confirmEquip_ItemId, confirmEquip_CharacterId, confirmEquip_ItemSlot);
    }

    public static void UnequipItem (Guid characterGuid, int itemSlot)
    {
        var character = GetCharacterByGuid (characterGuid);
        if (character == null)
        {
            Debug.LogErrorFormat ("Account.UnequipItem : Invalid Character ID [{0}] - Account does not own a Character with this ID.", characterGuid);
            return;
        }

		// Uses the same padding and slot range as EquipItem.
		if (character.EQuippedItems == null)
			character.EQuippedItems = new List<ItemData> ();

		while(character.EQuippedItems.Count < 3)
			character.EQuippedItems.Add (new ItemData ());

		if (itemSlot > 2 || itemSlot >= character.ItemSlots ())
		{
			Debug.LogError ("Account.UnequipItem : Invalid Item Slot [" + itemSlot + "].");
			return;
		}

        if (character.EQuippedItems [itemSlot] == null || !GameMetadata.Items.ContainsKey (character.EQuippedItems [itemSlot].ItemId))
        {
			Debug.LogError ("Account.UnequipItem : No item equipped in Item Slot [" + itemSlot + "].");
            return;
        }

        var item_meta = GameMetadata.Items [ character.EQuippedItems[itemSlot].ItemId ];
        // Unequipping costs Gems: the item's UnequipCost after the GemUnequip adjustment. Here the
        // balance is only checked and shown in the dialog; the charge happens on confirm.
        int cost = GameMetadata.GetCostAdjustmentForSaleType (SaleTypes.GemUnequip, item_meta.UnequipCost);

        if (Gems < cost)
        {
            Debug.LogError (string.Format ("Account.UnequipItem : Not enough gems to unequip item [{0}]", Localization.GetString(item_meta.NameId)));
            return;
        }

        confirmUnequip_CharacterId = characterGuid;
        confirmUnequip_ItemSlot = itemSlot;

        var options = new Dictionary<string, Action> ();
		options.Add (Localization.GetString(2396), ConfirmUnequipItem);
		options.Add (Localization.GetString(Localization.CommonStrings.Cancel), null);
		ModalAlert.ShowAlert (Localization.GetString(2397), 
			Localization.GetString(2398, character.EQuippedItems [itemSlot].GetLocalizedName(), 
				LogCharacters.Gem, cost), options);
    }

    public static void ConfirmUnequipItem ()
    {
        var character = Account.GetCharacterByGuid(confirmUnequip_CharacterId);
        if (character == null)
        {
            Debug.LogErrorFormat("Account.UnequipItem : Invalid Character ID [{0}] - Account does not own a Character with this ID.", confirmUnequip_CharacterId);
            return;
        }

        // Everything is checked again because the character, its slots or the gem balance can
        // change while the dialog is open.
        if (character.EQuippedItems == null)
            character.EQuippedItems = new List<ItemData>();

        while (character.EQuippedItems.Count < 3)
            character.EQuippedItems.Add(new ItemData());

        if (confirmUnequip_ItemSlot > 2 || confirmUnequip_ItemSlot >= character.ItemSlots())
        {
            Debug.LogErrorFormat("Account.UnequipItem : Invalid Item Slot [{0}].", confirmUnequip_ItemSlot);
            return;
        }

        if (character.EQuippedItems[confirmUnequip_ItemSlot] == null || !GameMetadata.Items.ContainsKey(character.EQuippedItems[confirmUnequip_ItemSlot].ItemId))
        {
            Debug.LogErrorFormat("Account.UnequipItem : No item equipped in Item Slot [{0}].", confirmUnequip_ItemSlot);
            return;
        }

        var item_meta = GameMetadata.Items[character.EQuippedItems[confirmUnequip_ItemSlot].ItemId];
        int cost = GameMetadata.GetCostAdjustmentForSaleType (SaleTypes.GemUnequip, item_meta.UnequipCost);

        if (Gems < cost)
        {
            Debug.LogError (string.Format ("Account.UnequipItem : Not enough gems to unequip item [{0}]", Localization.GetString(item_meta.NameId)));
            return;
        }

        // Gems are taken and the slot is emptied locally, leaving an empty ItemData so indexes
        // stay stable, before the server request.
        Gems -= cost;

        Analytics.EGGLog ("equipment_remove", -cost, item_meta.ID);
                
        character.EQuippedItems[confirmUnequip_ItemSlot] = new ItemData();

        if (CharacterEquipmentModified != null)
        {
            CharacterEquipmentModified.Invoke(confirmUnequip_CharacterId);
        }

        GameOperations.RequestUnequipItem (confirmUnequip_CharacterId, confirmUnequip_ItemSlot);
    }

    public static bool PurchaseItemCrate (ItemCrateTypes type)
    {
        int gemCost = DataUtils.GetItemCrateCost (type);

        // A held free crate of the requested type is used first. With StandardItemCrates at 2, the
        // count drops to 1 and no Gems are checked or spent.
        bool usingFreeCrate = false;
        switch (type)
        {
            case ItemCrateTypes.Standard:
                if (account.StandardItemCrates > 0)
                {
                    account.StandardItemCrates--;
                    usingFreeCrate = true;
                }

                break;

            case ItemCrateTypes.Premium:
                if (account.PremiumItemCrates > 0)
                {
                    account.PremiumItemCrates--;
                    usingFreeCrate = true;
                }

                break;
        }

        if (!usingFreeCrate)
        {
            // Only paid crates get a sale adjustment, using the sale type tied to each crate type.
            // A type matched by neither case keeps the cost from DataUtils.GetItemCrateCost.
            switch (type)
            {
                case ItemCrateTypes.Standard:
                    gemCost = GameMetadata.GetCostAdjustmentForSaleType (SaleTypes.GemShopRefreshCommon, gemCost);
                    break;

                case ItemCrateTypes.Premium:
                    gemCost = GameMetadata.GetCostAdjustmentForSaleType (SaleTypes.GemShopRefreshRare, gemCost);
                    break;
            }

            // Too few gems shows the gem offer and returns false. The free-crate counters are
            // untouched on this path because none was used.
            if (Gems < gemCost)
            {
                ModalGemOffer.Show (gemCost);
                return false;
            }

            Gems -= gemCost;

            Analytics.EGGLog ("item_crate_purchased", -gemCost, type.ToString ());
        }
        else
        {
            Analytics.EGGLog ("item_crate_opened", type.ToString ());
        }

        // Both the free and paid paths end in the same server request.
        GameOperations.RequestPurchaseItemCrate (type);

        return true;
    }
    #endregion

}
