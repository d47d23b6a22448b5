// Stand-in for the OpenIAB (OnePF) billing plugin: billing answers supported, but a purchase answers unpaid (purchaseFailedEvent);
// only a test's own call to OpenIAB.SetNextPurchaseResult(true) makes the next purchase succeed.
using System;
using System.Collections.Generic;
using OnePF;
using UnityEngine;

public class OpenIABEventManager : MonoBehaviour
{
    public static event Action billingSupportedEvent;
    public static event Action<Purchase> purchaseSucceededEvent;
    public static event Action<int, string> purchaseFailedEvent;

    internal static void BillingSupported() => billingSupportedEvent?.Invoke();
    internal static void PurchaseSucceeded(Purchase purchase) => purchaseSucceededEvent?.Invoke(purchase);
    internal static void PurchaseFailed(int code, string message) => purchaseFailedEvent?.Invoke(code, message);
}

namespace OnePF
{
    public class Options
    {
        public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
    }

    public class Purchase
    {
        public string Sku { get; set; }
    }

    public static class OpenIAB
    {
        static bool nextPurchasePaid;

        // Test-only: the next purchase succeeds (paid) instead of answering unpaid; nothing in src or host calls it.
        public static void SetNextPurchaseResult(bool paid) { nextPurchasePaid = paid; }

        public static void init(Options options) => SdkCallbacks.Later(OpenIABEventManager.BillingSupported);

        public static void purchaseProduct(string sku)
        {
            bool paid = nextPurchasePaid;
            nextPurchasePaid = false;
            if (paid)
                SdkCallbacks.Later(() => OpenIABEventManager.PurchaseSucceeded(new Purchase { Sku = sku }));
            else
                SdkCallbacks.Later(() => OpenIABEventManager.PurchaseFailed(1, "Purchase not paid: " + sku));
        }

        public static void consumeProduct(Purchase purchase) { }
    }
}
