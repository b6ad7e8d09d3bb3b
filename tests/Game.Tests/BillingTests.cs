using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OnePF;
using SimpleJSON;
using UnityEngine;
using Xunit;

// Store purchases, restore and carrier payments, as a logged-in player on the server stand-in.
public class BillingTests : DataTestBase, IDisposable
{
    readonly InAppBilling Billing;
    /// <summary>
    /// Each completed purchase's server reply is appended here through the callback that Buy
    /// passes. Tests wait on its count to know how many purchases have finished, and a count that
    /// stays the same means a purchase ended with a message instead.
    /// </summary>
    readonly List<JSONNode> Replies = new List<JSONNode>();
    /// <summary>
    /// The asserts below show that this item goes to the store as sku jewel100 and to the carrier
    /// as pay key KNT03.
    /// </summary>
    readonly Item Jewels = SingleInstance<GameManager>.Instance.makeItem(6003);

    public BillingTests()
    {
        OpenIAB.StandInReset();
        SingleInstance<ClientDataManager>.Instance.Destroy();
        PLServiceManager.Instance.Destroy();
        // The game makes its services once per process; a fresh world has a fresh Analytics to tell Adjust about.
        MonoSingleInstance<Analytics>.Instance.AddRevenue(PLServiceManager.Adjust);
        // The value is discarded; the property is read only for what its getter does.
        _ = PLServiceManager.AmazonInstance;
        Player.Frame();
        Billing = new GameObject("InAppBilling").AddComponent<InAppBilling>();
    }

    /// <summary>
    /// This explicit re-implementation is what a cast to IDisposable reaches. It resets the store
    /// platform that several tests change, then runs the base Dispose to restore the data path.
    /// </summary>
    void IDisposable.Dispose()
    {
        Game.resetDefaultGameStore();
        Dispose();
    }

    static string Text(string key) { return SingleInstance<StringManager>.Instance.getString(key); }

    /// <summary>
    /// Returns the running server so the test can add receipts or API overrides and stop it at the
    /// end. The null failure callback means a failed login only shows up as the wait timing out.
    /// </summary>
    GameServer.Server Login()
    {
        GameServer.Server server = StartServer();
        MonoSingleInstance<AccountManager>.Instance.RequestLogin("buyer", GameManager.ENUM_LOGIN_PLATFORM.ANDROID, null);
        Until(() => MonoSingleInstance<AccountManager>.Instance.Player != null);
        return server;
    }

    /// <summary>
    /// PurchaseItem must show Popup_Confirm synchronously, because the confirm button is clicked
    /// right away. An ageType of 1 is refused with CheckAgeCashDenied; the default of 0 passes.
    /// </summary>
    void Buy(Item item, int ageType = 0)
    {
        Billing.PurchaseItem(item, Replies.Add, ageType);
        Click("Popup_Confirm/ConfirmBtn");
    }

    /// <summary>
    /// The popup is hidden after the check, so the next wait for a message cannot match this one.
    /// </summary>
    void MessageShows(string text)
    {
        Until(() => PopupInstance<Popup_Message>.IsActive);
        Assert.Equal(text, Message);
        PopupInstance<Popup_Message>.Hide();
    }

    // Paid at the store (the test's own call) and vouched for to the server.
    static void Pays(GameServer.Server server, string sku, string receipt)
    {
        // A receipt known only to the store and not to the server ends the buy with
        // PaymentErrorMessage, as the "forged-1" case below shows.
        OpenIAB.StandInRecordPaid(sku, receipt);
        server.Receipts[receipt] = sku;
    }

    [Fact]
    public void StorePricesReachTheClientDataForAppStoresAndAFailedInitIsRetried()
    {
        // Clears the once-per-process flag so that InitInAppProduct really runs again in this
        // test.
        ProductsNotInit();
        ClientDataManager data = SingleInstance<ClientDataManager>.Instance;
        OpenIAB.Prices["jewel100"] = "1.10 EUR";
        Game.GameStore = GameManager.ENUM_STORE_PLATFORM.ONE_STORE;
        // On ONE_STORE, the init writes nothing to the store log.
        Assert.DoesNotContain("[OpenIAB]", Log(PLServiceManager.InitInAppProduct));
        Game.GameStore = GameManager.ENUM_STORE_PLATFORM.APP_STORE;
        OpenIAB.BillingSupported = false;
        // On APP_STORE with billing unsupported, the init fails and the default price of 0.99
        // stays in place.
        Assert.Contains("InAppBilling Init Fail", Log(PLServiceManager.InitInAppProduct));
        Assert.Equal(0.99f, data.getPaymentPrice("jewel100"));

        Game.GameStore = GameManager.ENUM_STORE_PLATFORM.GOOGLE_STORE;
        OpenIAB.BillingSupported = true;
        PLServiceManager.InitInAppProduct();
        Assert.True(PLServiceManager.StoreInstance.IsInit);
        // The store price "1.10 EUR" is split into a float price of 1.1, the full string "1.10
        // EUR" and the currency "EUR". The same store price is applied to both jewel100 and KNT03.
        foreach (string key in new[] { "jewel100", "KNT03" })
            Assert.Equal("1.1 1.10 EUR EUR", data.getPaymentPrice(key) + " " + data.getPaymentPriceString(key) + " " + data.getPaymentCurrency(key));
        // jewel15 has no store price, so it keeps its default display string.
        Assert.Equal("$0.99", data.getPaymentPriceString("jewel15"));
    }

    [Fact]
    public void CarrierListIsRebuiltFromTheInventoryAndKeptWithoutIt()
    {
        PLServiceManager service = PLServiceManager.Instance;
        // A reply with no ximpay_inventory key leaves the list as it was, which here means empty.
        service.setXimpayCbParamList(J("{}"));
        Assert.Empty(service.PLXimpayList);
        service.setXimpayCbParamList(J("{'ximpay_inventory': [{'cb_param': 'XP1', 'pay_key': 'KNT03', 'pay_key_no': 4, 'title': '100 Jewels'}, {'cb_param': 'XP2'}]}"));
        // This reply carries no inventory, so the two entries from the line above are kept.
        service.setXimpayCbParamList(J("{'user_data': {}}"));
        Assert.Equal(2, service.PLXimpayList.Count);
        PLXimpay first = service.PLXimpayList[0];
        Assert.Equal("XP1 KNT03 4 100 Jewels", first.cbParam + " " + first.payKey + " " + first.payKeyNo + " " + first.title);
        // An empty inventory array clears the list.
        service.setXimpayCbParamList(J("{'ximpay_inventory': []}"));
        Assert.Empty(service.PLXimpayList);
    }

    [Fact]
    public void MoneyPurchasesStartThenGoToTheStoreAndPaidOnesCompleteTrackedAndConsumed()
    {
        GameServer.Server server = Login();
        // Item 6002 is paid for in garnets, so the store is not used. Its completion shows as a
        // single reply and a garnet balance of 50.
        Buy(Game.makeItem(6002));
        Until(() => Replies.Count == 1);
        Assert.Equal(50, MonoSingleInstance<AccountManager>.Instance.Player.getResource(Item.ENUM_ITEM_BUY_TYPE.GARNET));

        // Nothing has been paid at the store, so the buy ends as cancelled and no reply is added.
        Buy(Jewels);
        MessageShows(Text("PaymentCancelMessage"));

        Pays(server, "jewel100", "owned-1");
        // The jewel pack is already owned at the store, so the next buy consumes that purchase and
        // completes it without starting a new one.
        PLServiceManager.StoreInstance.purchaseItem("jewel100", null, (paid, purchase) => { });
        string log = Log(() => { Buy(Jewels); Until(() => Replies.Count == 2); });
        Assert.DoesNotContain("[OpenIAB] purchase", log);
        Assert.Contains("[OpenIAB] consume jewel100", log);

        // A new paid receipt goes through purchase, revenue tracking at the 0.99 price, the
        // analytics event and the consume, in that order of checks.
        Pays(server, "jewel100", "paid-1");
        log = Log(() => { Buy(Jewels); Until(() => Replies.Count == 3); });
        Assert.Contains("[OpenIAB] purchase jewel100: paid", log);
        Assert.Contains("[Adjust] trackEvent wvgqfq revenue 0.99", log);
        Assert.Contains("[AWS] RecordEvent monetization jewel100 x1 price 0.99", log);
        Assert.Contains("($0.99) store GOOGLE_STORE", log);
        Assert.Contains("[OpenIAB] consume jewel100", log);
        Assert.Equal(3, MonoSingleInstance<AccountManager>.Instance.Player.Bag.MailGetObjs.Count);    // the ticket bought with garnets and the two paid jewel packs
        Assert.False(PopupInstance<Popup_Prevent>.IsActive);

        Buy(Jewels, 1);
        MessageShows(Text("CheckAgeCashDenied"));
        OpenIAB.StandInRecordPaid("jewel100", "forged-1");
        Buy(Jewels);
        MessageShows(Text("PaymentErrorMessage"));
        // When payment_start answers on_process = 1, the buy stops with PayOnXimpayProcess before
        // reaching the store.
        server.Apis["game_payment/payment_start.php"] = form => new JsonObject { ["on_process"] = 1 };
        Buy(Jewels);
        MessageShows(Text("PayOnXimpayProcess"));
        // None of the three refused buys above added a reply.
        Assert.Equal(3, Replies.Count);
        server.Stop();
    }

    [Fact]
    public void RestoreSendsEachStorePurchaseWithItsRewardThenTheCarrierListThenCallsBack()
    {
        GameServer.Server server = Login();
        OpenIAB.Prices["jewel100"] = "0.99 USD";
        OpenIAB.Prices["starter30"] = "4.99 USD";
        // Init loads the prices set above before the two purchases are made.
        PLServiceManager.StoreInstance.init((ok, message) => { });
        foreach (string sku in new[] { "jewel100", "starter30" })
        {
            Pays(server, sku, sku + "-r");
            PLServiceManager.StoreInstance.purchaseItem(sku, null, (paid, purchase) => { });
        }
        // XP9 is known to the server and is also put in the carrier list on the next line, so
        // restore has a carrier receipt to send after the store ones.
        server.Receipts["XP9"] = "KNT03";
        PLServiceManager.Instance.setXimpayCbParamList(J("{'ximpay_inventory': [{'cb_param': 'XP9', 'pay_key': 'KNT03', 'pay_key_no': 4, 'title': '100 Jewels'}]}"));
        bool done = false;

        // Restore returns true when it has work to start. It then sends each item one by one:
        // jewel100 ends in Popup_ShopBuyResult, starter30 ends in the mail popup, and the carrier
        // receipt comes last.
        Assert.True(Billing.Restore(() => done = true));
        Until(() => PopupInstance<Popup_Message>.IsActive);
        Assert.EndsWith("jewel100. It will be delivered now.", Message);
        Click("Popup_Message/OkBtn");
        Assert.Equal("100 Jewels", Player.Find("Popup_ShopBuyResult/NameLabel").GetComponent<UILabel>().text);
        Until(() => PopupInstance<Popup_Message>.IsActive);
        Assert.EndsWith("starter30. It will be delivered now.", Message);
        Click("Popup_Message/OkBtn");
        Assert.Equal(Text("ItemGetMail"), Player.Find("Popup_ItemGet/TitleLabel").GetComponent<UILabel>().text);
        Until(() => PopupInstance<Popup_Message>.IsActive);
        Assert.EndsWith("100 Jewels. It will be delivered now.", Message);
        // While the carrier receipt is being sent, the game's store platform is switched to
        // XimPay.
        Assert.Equal(GameManager.ENUM_STORE_PLATFORM.XimPay, Game.GameStore);
        Click("Popup_Message/OkBtn");
        // The callback waits for the last result popup to be closed, not just for the last
        // message.
        Assert.False(done);
        Click("Popup_ShopBuyResult/OkBtn");
        Assert.True(done);
        Assert.Empty(PLServiceManager.Instance.PLXimpayList);

        done = false;
        // With nothing left to restore, the callback runs synchronously and the store platform is
        // back to GOOGLE_STORE.
        Billing.Restore(() => done = true);
        Assert.True(done);
        Assert.Equal(GameManager.ENUM_STORE_PLATFORM.GOOGLE_STORE, Game.GameStore);
        server.Stop();
    }

    [Fact]
    public void CarrierPageReturnCompletesTheReceiptAndAHeldPaidOneSkipsThePage()
    {
        GameServer.Server server = Login();
        Game.GameStore = GameManager.ENUM_STORE_PLATFORM.XimPay;
        // On XimPay, buying opens the carrier page through the activity, with the pay key and the
        // first listed cb_param.
        Assert.Contains("currentActivity.PaymentXimpay(KNT03, XP1)", Log(() => { Buy(Jewels); Until(() => PopupInstance<Popup_Loading>.IsActive == false); }));
        server.Receipts["XP1"] = "KNT03";
        // A pause followed by a resume stands for coming back from the carrier page, and it makes
        // the client ask the server to complete XP1. The reply carries ximpay_status -1, and
        // revenue is tracked.
        string log = Log(() => { Player.Pause(true); Player.Pause(false); Until(() => Replies.Count == 1); });
        Assert.Contains("[Adjust] trackEvent wvgqfq revenue 0.99", log);
        Assert.Equal(-1, Replies[0]["ximpay_status"].AsInt);

        // This buy opens the page for XP2 and comes back without a resume. When the server holds
        // XP2 afterwards, the following buy completes it without opening the page again.
        Buy(Jewels);
        Until(() => PopupInstance<Popup_Loading>.IsActive == false);
        server.Receipts["XP2"] = "KNT03";
        Assert.DoesNotContain("PaymentXimpay", Log(() => { Buy(Jewels); Until(() => Replies.Count == 2); }));

        Buy(Jewels);
        // Coming back without any receipt on the server ends as cancelled, with no tracking and no
        // analytics event.
        log = Log(() => { Player.Pause(true); Player.Pause(false); MessageShows(Text("PaymentCancelMessage")); });
        Assert.DoesNotContain("[Adjust] trackEvent", log);
        Assert.DoesNotContain("[AWS] RecordEvent monetization", log);
        server.Stop();
    }

    [Fact]
    public void CarrierStatusesReachTheCallbackOnlyWhenPaidAndAConsumeEndDropsTheListedReceipts()
    {
        GameServer.Server server = Login();
        Game.GameStore = GameManager.ENUM_STORE_PLATFORM.XimPay;
        int status = 0;
        // Every receipt except XP7 gets the status that the loop sets. XP7 instead answers with a
        // consume status of 2 and lists XP7 and XP8 as the consumed cb params.
        server.Apis["game_payment/payment_complete.php"] = form => form["pay_receipt"] != "XP7" ? new JsonObject { ["ximpay_status"] = status }
            : new JsonObject { ["ximpay_status"] = -2, ["ximpay_consume_status"] = 2, ["ximpay_consume_cbparam"] = new JsonArray("XP7", "XP8") };
        List<string> seen = new List<string>();
        // The outcomes traced: status -2 completes and adds the single reply, status 0 adds
        // nothing and shows nothing, and status 3 shows the cancel message.
        foreach (int s in new[] { -2, 0, 3 })
        {
            status = s;
            Buy(Jewels);
            Until(() => !PopupInstance<Popup_Loading>.IsActive);
            Player.Pause(true);
            Player.Pause(false);
            Until(() => !PopupInstance<Popup_Loading>.IsActive);
            seen.Add(Replies.Count + " " + (PopupInstance<Popup_Message>.IsActive ? Message : ""));
        }
        Assert.Equal(new[] { "1 ", "1 ", "1 " + Text("PaymentCancelMessage") }, seen);
        Assert.Equal(-2, Replies[0]["ximpay_status"].AsInt);

        PLServiceManager.Instance.setXimpayCbParamList(J("{'ximpay_inventory': [{'cb_param': 'XP7'}, {'cb_param': 'XP8'}]}"));
        bool done = false;
        // Restore_Ximpay sends XP7 first, and that reply drops both listed receipts from the
        // carrier list. The unusual-consume message then holds back the callback until its OK
        // button is clicked.
        Assert.True(Billing.Restore_Ximpay(() => done = true));
        Until(() => PopupInstance<Popup_Message>.IsActive && Message == Text("XimpayConsumeUnusually"));
        Assert.Empty(PLServiceManager.Instance.PLXimpayList);
        Assert.False(done);
        Click("Popup_Message/OkBtn");
        Assert.True(done);
        server.Stop();
    }
}
