using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using OnePF;

/// <summary>
/// The game's side of the app stores (OpenIAB): set-up, products and their prices, purchases and their
/// consumption; and the carrier (XimPay) payment page, which the device side opens.
/// </summary>
public class PLStore
{
    public PLStore() { }

    /// <summary>
    /// True once the store has set up billing.
    /// </summary>
    public bool IsInit { get; private set; }

    public void AddMapSku(List<string> skuList)
    {
        string storeName = SingleInstance<GameManager>.Instance.GameStore == GameManager.ENUM_STORE_PLATFORM.APP_STORE ? "com.apple.appstore" : "com.google.play";
        for (int i = 0; i < skuList.Count; ++i)
            OpenIAB.mapSku(skuList[i], storeName, skuList[i]);
    }

    /// <summary>
    /// The callback gets whether billing is supported and the store's message.
    /// </summary>
    public void init(Action<bool, string> callback)
    {
        OpenIAB.init((success, message) =>
        {
            IsInit = success;
            callback(success, message);
        });
    }

    public bool areSubscriptionsSupported()
    {
        return OpenIAB.areSubscriptionsSupported();
    }

    /// <summary>
    /// The player's purchases, with the details of the mapped products.
    /// </summary>
    public void queryInventory(Action<bool, Inventory> callback)
    {
        OpenIAB.queryInventory(null, callback);
    }

    public void queryInventory(string[] skus, Action<bool, Inventory> callback)
    {
        OpenIAB.queryInventory(skus, callback);
    }

    /// <summary>
    /// The callback gets whether the player paid, and the purchase when there is one.
    /// </summary>
    public void purchaseItem(string sku, string developerPayload, Action<bool, Purchase> callback)
    {
        OpenIAB.purchaseProduct(sku, developerPayload, callback);
    }

    public void consumeProduct(Purchase purchase, Action<bool, Purchase> callback)
    {
        OpenIAB.consumeProduct(purchase, callback);
    }

    /// <summary>
    /// Opens the carrier's payment page for the server's receipt; the page returns to the game by giving
    /// it the focus back (InAppBilling).
    /// </summary>
    public void paymentXimpay(string payKey, string receipt)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        unityPlayer.GetStatic<AndroidJavaObject>("currentActivity").Call("PaymentXimpay", payKey, receipt);
    }
}
