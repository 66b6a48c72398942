using System;

namespace TorlaNex.MightAndMayhem.Client.Data
{
    /// <summary>
    /// The server's clock, kept as an offset from the local UTC clock.
    /// </summary>
    public static class ServerTime
    {
        /// <summary>Server time minus local time, in ticks.</summary>
        static long serverMinusLocalTicks;

        public static DateTime Now
        {
            get { return DateTime.UtcNow.AddTicks(serverMinusLocalTicks); }
        }

        /// <summary>
        /// Takes how far ServerTime.Now runs ahead of the server's time stamp
        /// (Account.LoadAccountData passes ServerTime.Now - CurrentServerTime) and moves Now back by
        /// it, so Now matches the server from then on; a zero offset leaves the clock as it is.
        /// </summary>
        public static void SetServerTimeOffset(long ticks)
        {
            serverMinusLocalTicks -= ticks;
        }
    }
}
