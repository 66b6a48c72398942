using System.Collections.Generic;
using TorlaNex.MightAndMayhem.Client.Data;

namespace TorlaNex.MightAndMayhem.Client.Models
{
    /// <summary>
    /// Statistics the server keeps per account (AccountData.AccountStats). The client reads none
    /// by name; the server's values arrive as their numbers.
    /// </summary>
    public enum AccountStatistics
    {
    }

    /// <summary>
    /// What the server sends for the account: the account itself, its profile and its statistics
    /// (Account.LoadAccountData).
    /// </summary>
    public class FullAccountData
    {
        public AccountData account;
        public Dictionary<string, string> profile;
        public Dictionary<AccountStatistics, int> stats;
    }
}
