using System;
using System.Collections.Generic;
using TorlaNex.MightAndMayhem.Client.Data;
using TorlaNex.MightAndMayhem.Client.Models;
using UnityEngine;

public partial class Account // From Account.cs
{
    #region Account Setup

    /// <summary>
    /// Created by LoadAccountData once the account data is in place. Each Init_ part has a Reset_
    /// counterpart that ResetAccountSingleton calls, and the account handlers subscribed here are
    /// removed there too.
    /// </summary>
    private Account()
    {
        TrainingLog = new Dictionary<Guid, int>();

        GameOperations.OnEmailVerified += OnEmailVerified;
        GameOperations.OnChangeEmailSuccess += OnChangeEmailSuccess;
        GameOperations.OnForcedDisconnect += OnForcedDisconnect;
        GameOperations.OnConnectToFacebookSuccess += OnConnectToFacebookSuccess;
        GameOperations.OnSetDisplayNameCompleted += OnSetDisplayNameCompleted;

        Init_Achievements();
        Init_Alerts();
        Init_Analytics();
        Init_Barracks();
        Init_Campaign();
        Init_Crafting();
        Init_CurrencyTransactions();
        Init_Dialogues();
        Init_PvP();
        Init_Shop();
        Init_Social();
        Init_Tutorial();
        Init_WorldEvents();
        Init_DailyQuests();
        Init_Alliances();
        Init_EliteTournament();
    }

    /// <summary>
    /// Tears the current account down: its data is saved, its handlers unsubscribed and the
    /// singleton cleared.
    /// </summary>
    public static void Reset()
    {
        if (ins != null)
        {
            ins.ResetAccountSingleton();
        }
    }

    #endregion

    #region Account Events

    public static event Action AccountDataChanged;
    public static event Action AccountEmailVerified;
    public static event Action AccountEmailChanged;
    public static event Action AccountConnectedToFacebook;

    #endregion

    #region Account Profile

    public static int AccountID { get { return account.AccountID; } }

    public static string DisplayName { get { return account.DisplayName; } }

    public static int DisplayNameLanguageId { get { return account.DisplayNameLanguageId; } }

    /// <summary>
    /// Returns the player to the menu screens. The main menu is the menu every other one is
    /// reached from, so it is the one shown.
    /// </summary>
    public static void LoadLastMenu()
    {
        MainMenu.Show();
    }

    #endregion

    #region Currency

    public static int Tokens
    {
        get
        {
            return account.Tokens;
        }

        set
        {
            account.Tokens = value;
        }
    }

    /// <summary>
    /// True when the balance of that currency covers the amount.
    /// </summary>
    public bool CanPurchase(CurrencyTypes currencyType, int amount)
    {
        switch (currencyType)
        {
            case CurrencyTypes.Orbs:
                return Orbs >= amount;
            case CurrencyTypes.Gold:
                return Gold >= amount;
            case CurrencyTypes.Gems:
                return Gems >= amount;
            case CurrencyTypes.Dust:
                return Dust >= amount;
            case CurrencyTypes.Tokens:
                return Tokens >= amount;
            default:
                return false;
        }
    }

    #endregion

    #region Battle Boosts and Flags

    /// <summary>True when the account holds at least one boost of this id.</summary>
    public static bool HasBattleBoost(int boostId)
    {
        int count;
        return account.BattleBoosts.TryGetValue(boostId, out count) && count > 0;
    }

    /// <summary>
    /// Uses up one boost of this id. The last one removes the entry.
    /// </summary>
    public static void ConsumeBattleBoost(int boostId)
    {
        account.BattleBoosts[boostId] -= 1;
        if (account.BattleBoosts[boostId] <= 0)
        {
            account.BattleBoosts.Remove(boostId);
            if (BattleBoostRemoved != null) { BattleBoostRemoved(boostId); }
        }
        else
        {
            if (BattleBoostModified != null) { BattleBoostModified(boostId); }
        }
    }

    /// <summary>
    /// Gives the account a battle flag. A flag already owned is not added twice.
    /// </summary>
    public static void AddBattleFlag(int flagId)
    {
        if (account.BattleFlags.Contains(flagId))
            return;

        account.BattleFlags.Add(flagId);

        if (BattleFlagAdded != null) { BattleFlagAdded(flagId); }
    }

    #endregion

    #region Campaign States

    /// <summary>Mission id -> completed; rebuilt by Init_Campaign.</summary>
    public static Dictionary<int, bool> MissionStates;

    /// <summary>Zone id -> unlocked; rebuilt by Init_Campaign.</summary>
    public static Dictionary<int, bool> ZoneStates;

    #endregion

    #region Elite Tournament

    /// <summary>
    /// The drafted heroes equipped for the elite tournament, by CharacterID. A hero lost in an
    /// elite tournament battle is removed.
    /// </summary>
    public static Dictionary<int, Guid> EquippedDraftCharacters { get; private set; }

    private void Init_EliteTournament()
    {
        EquippedDraftCharacters = new Dictionary<int, Guid>();
    }

    private void Reset_EliteTournament()
    {
        EquippedDraftCharacters.Clear();
    }

    #endregion

    #region World Events

    /// <summary>
    /// True while a world event of the metadata is running, so the player can enter it.
    /// </summary>
    public static bool WorldEventsAccessible
    {
        get
        {
            WorldEvent next = NextWorldEvent;
            return next != null && next.StartDate <= ServerTime.Now;
        }
    }

    /// <summary>
    /// The world event the player can play next: the one running now, else the one that starts
    /// soonest; null when none is left.
    /// </summary>
    public static WorldEvent NextWorldEvent
    {
        get
        {
            DateTime now = ServerTime.Now;
            WorldEvent next = null;
            foreach (WorldEvent worldEvent in GameMetadata.WorldEvents)
            {
                if (worldEvent.EndDate <= now)
                    continue;

                if (next == null || worldEvent.StartDate < next.StartDate)
                    next = worldEvent;
            }
            return next;
        }
    }

    private void Init_WorldEvents()
    {

    }

    private void Reset_WorldEvents()
    {

    }

    #endregion

    #region Parts without members of their own

    /// <summary>
    /// Kept empty so these parts follow the same init and reset pattern as the other account parts.
    /// </summary>
    private void Init_Achievements()
    {

    }

    private void Reset_Achievements()
    {

    }

    private void Init_Alerts()
    {

    }

    private void Reset_Alerts()
    {
        AlertManager.ClearEvents();
    }

    private void Init_Analytics()
    {

    }

    private void Reset_Analytics()
    {

    }

    private void Init_Shop()
    {

    }

    private void Reset_Shop()
    {

    }

    private void Init_Tutorial()
    {

    }

    private void Reset_Tutorial()
    {

    }

    #endregion
}
