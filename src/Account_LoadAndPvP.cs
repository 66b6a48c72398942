/*
 * Loads a signed-in account into the static Account state and handles its player-versus-player
 * parts: trophies, arena tournament rewards and leaderboards. LoadAccountData checks the incoming
 * data, resets any previous session, stores the data in the static account field and creates the
 * ins singleton. It then derives the server time offset, re-arms training alerts and schedules
 * local notifications, and raises AccountDataChanged last. Trophy changes empty the six
 * leaderboard caches; the cache getters ask the server for data while a cache is empty, and
 * OnLeaderboardDataReceived swaps in the server's lists. Init_PvP and Reset_PvP attach and detach
 * the server callbacks, and ResetAccountSingleton saves the data to disk before calling the
 * section reset methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using TorlaNex.MightAndMayhem.Client;
using System.IO;
using TorlaNex.MightAndMayhem.Client.Models;
using TorlaNex.MightAndMayhem.Client.Data;
using TorlaNex.Social.Models;
using TorlaNex.AppUtilities;

public partial class Account
{
	#region Static Fields

	/// <summary>
	/// Raised by the Trophies setter and by OnTrophiesModifiedHandler after the stored trophy count
	/// changes.
	/// </summary>
	public static event Action OnTrophiesModified;
	/// <summary>
	/// Raised by OnLeaderboardDataReceived with the type whose cache was just replaced, so
	/// listeners should call the getter again to get the new list.
	/// </summary>
	public static event Action<TorlaNex.MightAndMayhem.Client.Models.LeaderboardTypes> OnLeaderboardUpdated;
	/// <summary>
	/// Raised by ArenaTournamentSeasonEnded after its alert has been shown.
	/// </summary>
	public static event Action OnArenaTournamentSeasonEnded;

    /// <summary>
    /// Backing field for ins; set by LoadAccountData and cleared by ResetAccountSingleton.
    /// </summary>
    public static Account _singleton;
    /// <summary>
    /// Backing field for the account property; ResetAccountSingleton does not clear it, so it keeps
    /// the last loaded data until another load replaces it.
    /// </summary>
    public static AccountData _acctData;

	#endregion

	/// <summary>
	/// Maps each character that is still training to the id returned by AlertManager.RegisterEvent
	/// for its completion alert.
	/// </summary>
	private Dictionary<Guid, int> TrainingLog;

    #region Account Methods

    /// <summary>
    /// Try to Purchase item with Currency.
    /// Return false is cannot be purchased.
    /// </summary>
    public bool Purchase( CurrencyTypes currencyType, int amount )
    {
        // The balance is only reduced after CanPurchase approves the amount; the return value then
        // reports whether the reduced balance is still zero or more. For example, with Gold at
        // 100, buying for 30 leaves Gold at 70 and returns true.
        if(CanPurchase( currencyType, amount ))
        {
            switch(currencyType)
            {
                case CurrencyTypes.Orbs:
                    return (Orbs -= amount) >= 0;
                case CurrencyTypes.Gold:
                    return (Gold -= amount) >= 0;
                case CurrencyTypes.Gems:
                    return (Gems -= amount) >= 0;
                case CurrencyTypes.Dust:
                    return (Dust -= amount) >= 0;
                case CurrencyTypes.Tokens:
                    return (Tokens -= amount) >= 0;
                // A currency type with no case here changes no balance and falls through to return
                // false.
                default:
                    break;
            }
        }
        return false;
    }

    #endregion

    /// <summary>
    /// Leaderboard caches stay null until their getter first runs. The Trophies setter empties
    /// them, and OnLeaderboardDataReceived replaces them with new lists.
    /// </summary>
    private List<LeaderboardAccountDataModel> cachedLeaderboardData_Account_AllTime;
    private List<LeaderboardAccountDataModel> cachedLeaderboardData_Account_Now;
    private List<LeaderboardAccountDataModel> cachedLeaderboardData_Account_Recent;

    private List<AllianceListData> cachedLeaderboardData_Alliance_AllTime;
    private List<AllianceListData> cachedLeaderboardData_Alliance_Now;
    private List<AllianceListData> cachedLeaderboardData_Alliance_Recent;

    #region Account Events

    /// <summary>
    /// Raises AccountEmailVerified when the server reports a verified email, but only if there are
    /// subscribers, so a null event is never invoked.
    /// </summary>
    void OnEmailVerified()
    {
        if(AccountEmailVerified != null)
        {
            AccountEmailVerified.Invoke();
        }
    }

    /// <summary>
    /// Raises AccountEmailChanged on the same null-checked pattern when the server confirms an
    /// email change.
    /// </summary>
    void OnChangeEmailSuccess()
    {
        if(AccountEmailChanged != null)
        {
            AccountEmailChanged.Invoke();
        }
    }

    void OnForcedDisconnect()
    {
        
    }

    /// <summary>
    /// Raises AccountConnectedToFacebook, if anyone listens, when the server confirms the account
    /// link.
    /// </summary>
    void OnConnectToFacebookSuccess()
    {
        if (AccountConnectedToFacebook != null)
        {
            AccountConnectedToFacebook.Invoke();
        }
    }

    void OnSetDisplayNameCompleted( string newName )
    {
    }

    /// <summary>
    /// Reads and writes the profile dictionary on the current account data, so it needs account to
    /// be non-null.
    /// </summary>
    Dictionary<string, string> accountProfile
    {
        get { return account.ProfileData; }
        set { account.ProfileData = value; }
    }
    #endregion

    /// <summary>
    /// Saves the current account data to AccountData.bin under the persistent data path before
    /// tearing down. A failed save is logged and the teardown still runs.
    /// </summary>
    void ResetAccountSingleton()
    {
        if(account != null)
        {
            try
            {
                var data = OpSerializer<AccountData>.Serialize(account);
                File.WriteAllBytes(Application.persistentDataPath + "/AccountData.bin", data);
            }
            catch(Exception ex)
            {
                SystemLogger.LogException(ex, string.Empty);
            }
        }
        Debug.LogWarning("Resetting Account Data.");
        // Detaches the server callbacks that this instance attached, so an old instance is not
        // called after a new login creates another one.
        GameOperations.OnAnnouncementReceived -= OnAnnouncementReceived;
        GameOperations.OnSystemMessageReceived -= OnSystemMessageReceived;
        GameOperations.OnSystemMailboxReceived -= OnSystemMailboxReceived;
        GameOperations.OnSystemMessageOpened -= OnSystemMessageOpened;
        GameOperations.OnEmailVerified -= OnEmailVerified;
        GameOperations.OnChangeEmailSuccess -= OnChangeEmailSuccess;
        GameOperations.OnForcedDisconnect -= OnForcedDisconnect;
        GameOperations.OnConnectToFacebookSuccess -= OnConnectToFacebookSuccess;
        GameOperations.OnSetDisplayNameCompleted -= OnSetDisplayNameCompleted;
        // Each section resets its own state and subscriptions; PvP, for example, detaches its
        // trophy and leaderboard handlers in Reset_PvP.
        Reset_Achievements();
        Reset_Alerts();
        Reset_Analytics();
        Reset_Barracks();
        Reset_Campaign();
        Reset_Crafting();
        Reset_CurrencyTransactions();
        Reset_Dialogues();
        Reset_PvP();
        Reset_Shop();
        Reset_Social();
        Reset_Tutorial();
        Reset_WorldEvents();
        Reset_DailyQuests();
        Reset_Alliances();
        Reset_EliteTournament();
        ModalPushAlert.delayedMessages.Clear();
        // Once this is null, code that goes through ins, such as the Trophies setter and the
        // leaderboard getters, cannot run until LoadAccountData creates a new instance.
        _singleton = null;
    }

    /// <summary>Get a Account singleton.</summary>
    public static Account ins { get { return _singleton; } }

    /// <summary>
    /// Represent the current account data.
    /// </summary>
    public static AccountData account
    {
        get
        {
            return _acctData;
        }
        set
        {
            _acctData = value;
        }
    }

    /// <summary>
    /// Get the Server Time Offset.
    /// Result is equal to ServerTime - LocalTime
    /// </summary>
    public static long ServerTimeOffset { get; private set; }

    #region Account Load/Reset

    /// <summary>
    /// Login the account data.
    /// </summary>
    public static void LoadAccountData( FullAccountData acctData )
    {
        // Null input, or input with no account inside, is logged and ignored, and any existing
        // session stays as it is.
        if(acctData == null || acctData.account == null)
        {
            SystemLogger.LogError( "LoadAccountData called with no data to load", "ACCOUNT" );
            return;
        }

        // First reset old data
        if(account != null)
        {
            Reset();
        }

        // Creates the "tip" preference with 0 only on first run, so an existing value is never
        // overwritten.
        if (!PlayerPrefs.HasKey("tip"))
        {
            PlayerPrefs.SetInt("tip", 0);
        }

        // Update account data
        account = acctData.account;
        account.ProfileData = acctData.profile;
        // Missing stats become an empty dictionary, so later stat lookups have a collection to
        // work with.
        account.AccountStats = acctData.stats == null ? new Dictionary<AccountStatistics, int>() : acctData.stats;
        // The singleton has to exist before the training loop below, which uses ins.TrainingLog
        // and ins.TrainingCompleted.
        _singleton = new Account();

        Analytics.StartSession();

        // A missing server timestamp is replaced with the device's UTC time, which keeps the
        // offset calculation below working.
        if(_acctData.CurrentServerTime == DateTime.MinValue)
        {
            Debug.Log("Setting _acctData.CurrentServerTime to DateTime.UtcNow");
            _acctData.CurrentServerTime = DateTime.UtcNow;
        }

        DateTime serverTime = _acctData.CurrentServerTime;
        // The MaxValue sentinel is treated as a bad timestamp and gives an offset of zero instead
        // of a meaningless tick count.
        if (serverTime == DateTime.MaxValue)
        {
            Debug.LogError("Server Error: TimeStamp not set properly. Currently DateTime.MaxValue.");
            ServerTimeOffset = 0;
        }
        else if (serverTime == DateTime.MinValue)
        {
            Debug.LogError("Server Error: TimeStamp not set properly. Currently DateTime.MinValue.");
            ServerTimeOffset = 0;
        }
        else
        {
            // The offset is the tick difference between ServerTime.Now and the timestamp the
            // server sent, and it is passed to ServerTime just below.
            ServerTimeOffset = (ServerTime.Now - serverTime).Ticks;
        }
        ServerTime.SetServerTimeOffset(ServerTimeOffset);

        // Characters with a completion time that is neither the minimum nor DataUtils.MaxValue,
        // and more than one second away, are still training and get a completion alert.
        // Dictionary.Add throws if the same character Guid appears twice.
        foreach (var character in account.CHaracters)
        {
            if (character.CompletionTime != DateTime.MinValue && character.CompletionTime != DataUtils.MaxValue) {
                if ((character.CompletionTime - ServerTime.Now).TotalSeconds > 1)
                {
                    // Still training
                    ins.TrainingLog.Add(character.CharacterGuid, AlertManager.RegisterEvent(character.CompletionTime, Localization.GetString(2382, character.GetName()), ins.TrainingCompleted, character.CharacterGuid));
                }
            }
        }

        // The language is switched only when the account stores a positive id that differs from
        // the current one.
        if (account.ActiveLanguageId > 0)
        {
            if (account.ActiveLanguageId != Localization.CurrentLanguage)
            {
                Localization.SetLanguage(account.ActiveLanguageId);
            }
        }

        // Date fields the server left at MinValue get defaults from the adjusted ServerTime.Now.
        // The next map chest is set four hours ahead, and the others are set to now.
        if (account.LastDailyQuest == DateTime.MinValue)
        {
            account.LastDailyQuest = ServerTime.Now;
        }

        if (account.LastDailyReward == DateTime.MinValue)
        {
            account.LastDailyReward = ServerTime.Now;
        }

        if (account.NextMapChest == DateTime.MinValue)
        {
            account.NextMapChest = ServerTime.Now.AddHours(4);
        }

        if (account.LastDailyGiftSent == DateTime.MinValue)
        {
            account.LastDailyGiftSent = ServerTime.Now;
        }

        // Missing lists become empty lists, so Contains and Add in the reward code can rely on
        // them being non-null.
        if (account.ArenaTournamentRewardsClaimed == null)
        {
            account.ArenaTournamentRewardsClaimed = new List<int>();
        }

        if(account.DailyRewardOptions == null)
        {
            account.DailyRewardOptions = new List<int>();
        }

        // A last ad time more than a day old is moved to exactly one day ago. For example, a value
        // five days old becomes now minus one day.
        if((ServerTime.Now - account.LastAdWatched).TotalDays > 1)
        {
            account.LastAdWatched = ServerTime.Now.AddDays(-1d);
        }

        // All pending notifications are cancelled before the new set is scheduled, so loading
        // again does not stack copies of the same notification.
        UTNotifications.Manager.Instance.CancelAllNotifications();
        // Season-end and world-event alerts fire six hours after their end dates.
        AlertManager.RegisterEvent( AccountData.ArenaTournamentSeasonEndDate.AddHours(6), Localization.GetString(5339), null );
        if(WorldEventsAccessible)
        {
            AlertManager.RegisterEvent( GameMetadata.CurrentWorldEventEnd.AddHours(6), string.Format("{0} {1}", Localization.GetString(314), Localization.GetString( 5340, Localization.GetString(NextWorldEvent.TitleId) ) ), null );
        }

        // Works on a sorted copy, ordered by end date, so GameMetadata.Sales is not changed. A
        // sale is announced only if it starts before one month from now and on or after today's
        // date, so ongoing sales that started earlier are skipped.
        var sales = GameMetadata.Sales.ToList();
        sales.Sort((x, y) => x.EndDate.CompareTo(y.EndDate));
        foreach (var sale in sales)
        {
            if(sale.StartDate < ServerTime.Now.AddMonths(1))
            {
                if (sale.StartDate.Date >= ServerTime.Now.Date)
                {
                    AlertManager.RegisterEvent(sale.StartDate, string.Format("{0}: {1}", Localization.GetString(sale.TitleId), Localization.GetString(sale.DescriptionId)), null);
                }
            }
        }
        // These notifications use the device's local DateTime.Now, not ServerTime.Now. Each uses
        // its own fixed id.
        UTNotifications.Manager.Instance.ScheduleNotification(DateTime.Now.AddDays(7), Localization.GetString(14), Localization.GetString(5422), 10002, null, null, -1, null);

        // Picks the next 19:00: at 18:59 it is today at 19:00, and at 19:05 it is tomorrow at
        // 19:00.
        UTNotifications.Manager.Instance.ScheduleNotification(DateTime.Now.Hour < 19 ? DateTime.Now.Date.AddHours(19) : DateTime.Now.Date.AddDays(1).AddHours(19), Localization.GetString(14), Localization.GetString(5421), 10003, null, null, -1, null);

        UTNotifications.Manager.Instance.ScheduleNotification(DateTime.Now.Date.AddDays(1).AddHours(12), Localization.GetString(14), Localization.GetString(5422), 10004, null, null, -1, null);

        // Uses the favorite fighter's name if that id exists in GameMetadata.Characters, and
        // otherwise the literal fallback name.
        UTNotifications.Manager.Instance.ScheduleNotification(DateTime.Now.Date.AddDays(1).AddHours(15), Localization.GetString(14), string.Format(Localization.GetString(5463), GameMetadata.Characters.ContainsKey(Analytic_FavoriteFighter) ? Localization.GetString(GameMetadata.Characters[Analytic_FavoriteFighter].GetName(1)) : "Bandit Girl"), 10005, null, null, -1, null);

        UTNotifications.Manager.Instance.ScheduleNotification(DateTime.Now.AddDays(2), Localization.GetString(14), Localization.GetString(5464), 10006, null, null, -1, null);

        // This is the current time plus the time left until midnight, plus one hour: 01:00 the
        // next day.
        UTNotifications.Manager.Instance.ScheduleNotification(DateTime.Now.Add(DateTime.Now.Date.AddDays(1) - DateTime.Now).AddHours(1), Localization.GetString(14), Localization.GetString(5462), 10007, null, null, -1, null);

        // Moves the startup progress bar to halfway once the account data is in place.
        StartupScreen.TargetProgressValue = 0.5f;

        Analytics.EGGLog("session");

        // Raised last, so listeners see the account with every default, alert and notification
        // above already applied.
        if (AccountDataChanged != null)
        {
            AccountDataChanged.Invoke();
        }
    }

    #endregion

    #region PvP

    /// <summary>
    /// Return true if Arena mode is accessible.
    /// </summary>
    public static bool ArenaAccessible { get { return account.PlayerLevel >= 5; } }

    /// <summary>
    /// Get/Set the number of Trophies.
    /// Value of Trophies range 0 to infinity.
    /// </summary>
    public static int Trophies
    {
        get
        {
            return account.Trophies;
        }
        // Negative values are clamped to zero (-5 stores 0). All six leaderboard caches are then
        // emptied, so the next getter call requests fresh rankings from the server.
        set
        {
            account.Trophies = Math.Max(0, value);
            if(ins.cachedLeaderboardData_Account_AllTime != null) ins.cachedLeaderboardData_Account_AllTime.Clear();
            if(ins.cachedLeaderboardData_Account_Now != null) ins.cachedLeaderboardData_Account_Now.Clear();
            if(ins.cachedLeaderboardData_Account_Recent != null) ins.cachedLeaderboardData_Account_Recent.Clear();

            if(ins.cachedLeaderboardData_Alliance_AllTime != null) ins.cachedLeaderboardData_Alliance_AllTime.Clear();
            if(ins.cachedLeaderboardData_Alliance_Now != null) ins.cachedLeaderboardData_Alliance_Now.Clear();
            if(ins.cachedLeaderboardData_Alliance_Recent != null) ins.cachedLeaderboardData_Alliance_Recent.Clear();
            if(OnTrophiesModified != null) OnTrophiesModified.Invoke();
        }
    }

    

    /// <summary>
    /// Claim the Arena Tournament Reward associated with the current trophy count.
    /// </summary>
    public static bool ClaimArenaTournamentReward(int rank)
    {
        // A rank with no reward returns false without showing an alert.
        if(ArenaTournament.GetTrophyRankReward(rank) == ArenaTournamentRewardTypes.None)
        {
            return false;
        }
        // A rank already claimed, or a trophy count below the rank's requirement, shows an alert
        // and returns false.
        if (!account.ArenaTournamentRewardsClaimed.Contains(rank))
        {
            if(Trophies < ArenaTournament.GetTrophyRankRequirement(rank))
            {
                ModalAlert.ShowAlert(Localization.GetString(2385, LogCharacters.Trophy), Localization.GetString(3273, LogCharacters.Trophy), null);
                return false;
            }
            else
            {
                // The claim is recorded in the local list before it is sent to the server, so a
                // second call for the same rank is refused at once.
                account.ArenaTournamentRewardsClaimed.Add(rank);
                GameOperations.ClaimArenaTournamentReward(rank);
                return true;
            }
        }
        else
        {
            ModalAlert.ShowAlert(Localization.GetString(3274), Localization.GetString(3275), null);
            return false;
        }
    }

    /// <summary>
    /// Claim the Arena Tournament Season End Reward.
    /// </summary>
    public static bool ClaimArenaTournamentSeasonReward()
    {
        // Returns false with no alert when nothing is unclaimed or the reward amount works out to
        // zero or less.
        if(account.UnclaimedArenaSeasonRewards <= 0)
        {
            return false;
        }
        int rewardAmount = ArenaTournament.GetSeasonRankReward(account.UnclaimedArenaSeasonRewards);
        if(rewardAmount <= 0)
        {
            return false;
        }
        // The displayed rank is 100 minus the season requirement; a requirement of 90 shows 10.
        int rank = 100 - ArenaTournament.GetSeasonRankRequirement(account.UnclaimedArenaSeasonRewards);
        // The claim is not sent from here; OnRewardVisuallyClaimed sends it when the player closes
        // the alert.
        ModalAlert.ShowAlert(Localization.GetString(163), Localization.GetString(3277, rank, LogCharacters.Gem, rewardAmount), OnRewardVisuallyClaimed);
        return true;
    }

    static void OnRewardVisuallyClaimed()
    {
        // Tells the server about the claim, then zeroes the local count so
        // ClaimArenaTournamentSeasonReward returns false until the server reports more.
        GameOperations.ClaimArenaTournamentSeasonReward();
        account.UnclaimedArenaSeasonRewards = 0;
    }

    /// <summary>
    /// Returns Leaderboard data for the given type.
    /// If valid data will be returned otherwise null.
    /// If null data will be requested from server.
    /// </summary>
    public static List<LeaderboardAccountDataModel> GetAccountLeaderboardData(TorlaNex.MightAndMayhem.Client.Models.LeaderboardTypes type)
    {
        // Routes to the cache getter for the type. Alliance types and unknown values return null
        // here, because GetAllianceLeaderboardData handles those.
        switch(type)
        {
            case LeaderboardTypes.AccountsAllTime:
            return GetLeaderboardData_Account_AllTime();
            case LeaderboardTypes.AccountsFriends:
            return GetLeaderboardData_Account_Friends();
            case LeaderboardTypes.AccountsNow:
            return GetLeaderboardData_Account_Now();
            case LeaderboardTypes.AccountsRecent:
            return GetLeaderboardData_Account_Recent();
            default:
            return null;
        }
    }

    /// <summary>
    /// Returns Leaderboard data for the given type.
    /// If valid data will be returned otherwise null.
    /// If null data will be requested from server.
    /// </summary>
    public static List<AllianceListData> GetAllianceLeaderboardData(TorlaNex.MightAndMayhem.Client.Models.LeaderboardTypes type)
    {
        switch(type)
        {
            case LeaderboardTypes.AlliancesAllTime:
            return GetLeaderboardData_Alliance_AllTime();
            case LeaderboardTypes.AlliancesNow:
            return GetLeaderboardData_Alliance_Now();
            case LeaderboardTypes.AlliancesRecent:
            return GetLeaderboardData_Alliance_Recent();
            default:
            return null;
        }
    }

    /// <summary>
    /// Returns the cached list instance, creating it if needed. While it is empty, every call sends
    /// another server request. Once data arrives, the field points to a new list, so a list
    /// returned earlier stays empty.
    /// </summary>
    static List<LeaderboardAccountDataModel> GetLeaderboardData_Account_AllTime()
    {
        if(ins.cachedLeaderboardData_Account_AllTime == null)
        {
            ins.cachedLeaderboardData_Account_AllTime = new List<LeaderboardAccountDataModel>();
        }
        if (ins.cachedLeaderboardData_Account_AllTime.Count == 0)
        {
            GameOperations.RequestLeaderboardData(LeaderboardTypes.AccountsAllTime);
        }
        return ins.cachedLeaderboardData_Account_AllTime;
    }

    /// <summary>
    /// Built locally from the friend list, not from a cache or the server. Returns null when there
    /// are no friends at all.
    /// </summary>
    static List<LeaderboardAccountDataModel> GetLeaderboardData_Account_Friends()
    {
        if(FriendList == null || FriendList.Count == 0)
        {
            return null;
        }
        List<LeaderboardAccountDataModel> entries = new List<LeaderboardAccountDataModel>();
        // Only entries of type Friend or RSVP are included; other friendship types are left out.
        foreach (var friend in FriendList.Values.Where(f => f.FriendshipType == FriendshipTypes.Friend || f.FriendshipType == FriendshipTypes.RSVP))
        {
            LeaderboardAccountDataModel ldm = new LeaderboardAccountDataModel();
            ldm.AccountID = friend.AccountID;
            ldm.ActiveBattleFlag = friend.Stats.BattleFlagID;
            ldm.DisplayName = friend.DisplayName;
            ldm.DisplayNameLanguageId = friend.DisplayNameLanguageId;
            ldm.Rank = 0;
            ldm.Trophies = friend.Stats.Trophies;
            entries.Add(ldm);
        }
        LeaderboardAccountDataModel mydata = new LeaderboardAccountDataModel();
        mydata.AccountID = AccountID;
        mydata.ActiveBattleFlag = account.ActiveBattleFlagID;
        mydata.DisplayName = DisplayName;
        mydata.DisplayNameLanguageId = DisplayNameLanguageId;
        mydata.Rank = 0;
        mydata.Trophies = Trophies;
        entries.Add(mydata);
        // Sorts by trophies from high to low, then ranks from 1. For example, friends with 300 and
        // 150 and the player with 200 get ranks 1, 2 (the player) and 3. List.Sort does not
        // guarantee the order of equal counts.
        entries.Sort((x,y) => y.Trophies.CompareTo(x.Trophies));
        for (int i = 0; i < entries.Count; i++)
        {
            entries[i].Rank = i + 1;
        }
        return entries;
    }

    /// <summary>
    /// Works the same way as the all-time getter, but for the current leaderboard.
    /// </summary>
    static List<LeaderboardAccountDataModel> GetLeaderboardData_Account_Now()
    {
        if (ins.cachedLeaderboardData_Account_Now == null)
        {
            ins.cachedLeaderboardData_Account_Now = new List<LeaderboardAccountDataModel>();
        }
        if (ins.cachedLeaderboardData_Account_Now.Count == 0)
        {
            GameOperations.RequestLeaderboardData(LeaderboardTypes.AccountsNow);
        }
        return ins.cachedLeaderboardData_Account_Now;
    }

    static List<LeaderboardAccountDataModel> GetLeaderboardData_Account_Recent()
    {
        if (ins.cachedLeaderboardData_Account_Recent == null)
        {
            ins.cachedLeaderboardData_Account_Recent = new List<LeaderboardAccountDataModel>();
        }
        if (ins.cachedLeaderboardData_Account_Recent.Count == 0)
        {
            GameOperations.RequestLeaderboardData(LeaderboardTypes.AccountsRecent);
        }
        return ins.cachedLeaderboardData_Account_Recent;
    }

    static List<AllianceListData> GetLeaderboardData_Alliance_AllTime()
    {
        if (ins.cachedLeaderboardData_Alliance_AllTime == null)
        {
            ins.cachedLeaderboardData_Alliance_AllTime = new List<AllianceListData>();
        }
        if (ins.cachedLeaderboardData_Alliance_AllTime.Count == 0)
        {
            GameOperations.RequestLeaderboardData(LeaderboardTypes.AlliancesAllTime);
        }
        return ins.cachedLeaderboardData_Alliance_AllTime;
    }

    static List<AllianceListData> GetLeaderboardData_Alliance_Now()
    {
        if (ins.cachedLeaderboardData_Alliance_Now == null)
        {
            ins.cachedLeaderboardData_Alliance_Now = new List<AllianceListData>();
        }
        if (ins.cachedLeaderboardData_Alliance_Now.Count == 0)
        {
            GameOperations.RequestLeaderboardData(LeaderboardTypes.AlliancesNow);
        }
        return ins.cachedLeaderboardData_Alliance_Now;
    }

    static List<AllianceListData> GetLeaderboardData_Alliance_Recent()
    {
        if (ins.cachedLeaderboardData_Alliance_Recent == null)
        {
            ins.cachedLeaderboardData_Alliance_Recent = new List<AllianceListData>();
        }
        if (ins.cachedLeaderboardData_Alliance_Recent.Count == 0)
        {
            GameOperations.RequestLeaderboardData(LeaderboardTypes.AlliancesRecent);
        }
        return ins.cachedLeaderboardData_Alliance_Recent;
    }

    /// <summary>
    /// True only once the server time is strictly after the season end date.
    /// </summary>
    public static bool HasArenaTournamentSeasonEnded()
    {
        return ServerTime.Now > AccountData.ArenaTournamentSeasonEndDate;
    }

    /// <summary>
    /// Called when Arena Season ends.
    /// </summary>
    static void ArenaTournamentSeasonEnded(object obj)
    {
        ModalAlert.ShowAlert(Localization.GetString(3278), Localization.GetString(3279), null);
        if(OnArenaTournamentSeasonEnded != null)
        {
            OnArenaTournamentSeasonEnded.Invoke();
        }
    }

    /// <summary>
    /// Stores the server's value directly, with no clamping and without emptying the leaderboard
    /// caches that the Trophies setter clears.
    /// </summary>
    void OnTrophiesModifiedHandler(int newValue)
    {
        account.Trophies = newValue;
        if (OnTrophiesModified != null) OnTrophiesModified.Invoke();
    }

    /// <summary>
    /// Null data is ignored. A known type with a null list keeps the old cache but still raises
    /// OnLeaderboardUpdated. An unknown type is logged and returns before the event.
    /// </summary>
    void OnLeaderboardDataReceived(LeaderboardDataModel data)
    {
        if(data == null)
        {
            return;
        }
        switch(data.LeaderboardType)
        {
            case LeaderboardTypes.AccountsAllTime:
            if(data.LeaderboardAccounts != null)
            {
                // ToList copies the received entries into a new list, which replaces the cache
                // reference rather than filling the list handed out earlier.
                ins.cachedLeaderboardData_Account_AllTime = data.LeaderboardAccounts.ToList();
            }
            break;
            case LeaderboardTypes.AccountsNow:
            if (data.LeaderboardAccounts != null)
            {
                ins.cachedLeaderboardData_Account_Now = data.LeaderboardAccounts.ToList();
            }
            break;
            case LeaderboardTypes.AccountsRecent:
            if (data.LeaderboardAccounts != null)
            {
                ins.cachedLeaderboardData_Account_Recent = data.LeaderboardAccounts.ToList();
            }
            break;
            case LeaderboardTypes.AlliancesAllTime:
            if(data.LeaderboardAlliances != null)
            {
                ins.cachedLeaderboardData_Alliance_AllTime = data.LeaderboardAlliances.ToList();
            }
            break;
            case LeaderboardTypes.AlliancesNow:
            if(data.LeaderboardAlliances != null)
            {
                ins.cachedLeaderboardData_Alliance_Now = data.LeaderboardAlliances.ToList();
            }
            break;
            case LeaderboardTypes.AlliancesRecent:
            if(data.LeaderboardAlliances != null)
            {
                ins.cachedLeaderboardData_Alliance_Recent = data.LeaderboardAlliances.ToList();
            }
            break;
            default:
            Debug.LogError(string.Format("Unrecognized LeaderboardType [{0}] received.", data.LeaderboardType));
            return;
        }
        if (OnLeaderboardUpdated != null)
        {
            OnLeaderboardUpdated.Invoke(data.LeaderboardType);
        }
    }

    #region Battle Boosts

    public static event Action<int> BattleBoostModified, BattleBoostAdded, BattleBoostRemoved;
    public static event Action<int> BattleFlagAdded;
    public static event Action BattleFlagActivated;
    public static event Action BattleFlagDeactivated;

    /// <summary>
    /// Returns the dictionary held by the account data, so changes made through it change the
    /// account data directly.
    /// </summary>
    public static Dictionary<int, int> BattleBoosts { get { return account.BattleBoosts; } }

    #endregion

    #endregion

    /// <summary>
    /// One handler serves both account and alliance leaderboard replies, because
    /// OnLeaderboardDataReceived switches on the type carried in the data.
    /// </summary>
    void Init_PvP()
    {
        GameOperations.OnTrophiesModified += OnTrophiesModifiedHandler;
        GameOperations.OnLeaderboardDataReceived += OnLeaderboardDataReceived;
        GameOperations.OnAllianceLeaderboardReceived += OnLeaderboardDataReceived;

    }

    /// <summary>
    /// Detaches exactly what Init_PvP attached, so repeated init and reset cycles do not leave
    /// handlers attached twice.
    /// </summary>
    void Reset_PvP()
    {
        GameOperations.OnTrophiesModified -= OnTrophiesModifiedHandler;
        GameOperations.OnLeaderboardDataReceived -= OnLeaderboardDataReceived;
        GameOperations.OnAllianceLeaderboardReceived -= OnLeaderboardDataReceived;
    }

	public static void SimulateLocalChatMessageReceived(ChatMessage message)
	{
        // Sends the message to the instance handler as if it came from the server, so ins must be
        // non-null or a NullReferenceException is thrown.
        ins.OnChatMessageReceived(message);
	}

	public static void SimulatePrivateMessageReceived(GameMessage message)
	{
        ins.OnPrivateMessageReceived(message);
	}
}
