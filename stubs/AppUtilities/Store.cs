// Stand-in for the in-app store (the maker's shared store client and the platform store behind
// it): there is no store to pay in, so every purchase answers unpaid and the failed callback runs.
// OrderStatus is the store's answer for a paid order.
using System;
using UnityEngine;

namespace TorlaNex.AppUtilities
{
    /// <summary>The store's answer for an order.</summary>
    public class OrderStatus
    {
    }

    public static class StoreClient
    {
        /// <summary>The code given to the failed callback: the order was not paid.</summary>
        public const int NotPaid = 1;

        /// <summary>Buys a product. The stand-in never takes a payment: it answers unpaid, calling failed.</summary>
        public static void Purchase(string productId, Action<OrderStatus> success, Action<int> failed)
        {
            Debug.LogFormat("Store: purchase of '{0}' not paid (no store in this build)", productId);
            if (failed != null)
                failed(NotPaid);
        }
    }
}
