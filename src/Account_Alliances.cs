using System;
using TorlaNex.MightAndMayhem.Client.Data;
using TorlaNex.MightAndMayhem.Client.Models;

public partial class Account // From Account.cs
{
    #region Alliances

    /// <summary>
    /// The alliance the player belongs to; null while not in one (leaving sets it back to null).
    /// </summary>
    public static AllianceData Alliance { get; set; }

    /// <summary>
    /// True while the player's alliance holds the boost with this id and its expiry is still ahead
    /// of the server clock.
    /// </summary>
    public static bool HasActiveAllianceBoost(int boostId)
    {
        if (Alliance == null)
            return false;

        DateTime expiry;
        if (!Alliance.ActiveBoosts.TryGetValue(boostId, out expiry))
            return false;

        return expiry > ServerTime.Now;
    }

    private void Init_Alliances()
    {

    }

    /// <summary>
    /// The alliance belongs to the account being torn down, so it does not carry over to the next.
    /// </summary>
    private void Reset_Alliances()
    {
        Alliance = null;
    }

    #endregion
}
