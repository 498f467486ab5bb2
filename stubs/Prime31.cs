// Stand-in for Prime31's Google Play billing and Play Games plugins: billing answers unpaid and nobody is signed in.
using System;
using UnityEngine;

namespace Prime31
{
    public class GoogleIAB
    {
        public static void purchaseProduct(string sku) => Debug.Log("GoogleIAB purchaseProduct " + sku + ": not paid");
        public static void consumeProduct(string sku) => Debug.Log("GoogleIAB consumeProduct " + sku);
    }

    public class GooglePurchase
    {
        public string productId;
    }

    public class GoogleIABManager : MonoBehaviour
    {
        public static event Action<GooglePurchase> purchaseSucceededEvent;

        /// <summary>The message Google Play's answer to a paid purchase arrives as; only a test sends it here.</summary>
        public void purchaseSucceeded(string productId) => purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = productId });
    }

    public class PlayGameServices
    {
        public static bool isSignedIn() => false;
    }
}
