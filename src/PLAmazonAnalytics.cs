/*
 * Reports in-app purchases to AWS Mobile Analytics as monetization events, and pauses or resumes
 * the analytics session as the app loses or regains focus. Start creates the manager with Cognito
 * credentials in the US East 1 region. trackRevenueEvent looks up the price, formatted price and
 * currency for a payment key and passes them, with the current store name, to RecordPayment, which
 * builds and records one event per call.
 */
using Amazon;
using Amazon.CognitoIdentity;
using Amazon.MobileAnalytics.MobileAnalyticsManager;
using System;
using UnityEngine;

public class PLAmazonAnalytics : MonoBehaviour, IRevenueTracking
{
    MobileAnalyticsManager analyticsManager;

    void Start()
    {
        // The AWS SDK initializer is attached to this object before any AWS client is created.
        Amazon.UnityInitializer.AttachToGameObject(this.gameObject);
        analyticsManager = MobileAnalyticsManager.GetOrCreateInstance("YOUR_MOBILE_ANALYTICS_APP_ID",
            new CognitoAWSCredentials("YOUR_COGNITO_IDENTITY_POOL_ID", RegionEndpoint.USEast1),
            RegionEndpoint.USEast1);

        Debug.LogError("start aws");
    }

    void OnDestroy()
    {
        Debug.LogError("destory");
    }

    public void RecordPayment(double? ItemPrice,
                              string ProductId,
                              string ItemPriceFormatted,
                              string Store, string Currency)
    {
        var revenueEvent = new MonetizationEvent();
        revenueEvent.Quantity = 1;
        revenueEvent.ItemPrice = ItemPrice;
        revenueEvent.ProductId = ProductId;
        revenueEvent.ItemPriceFormatted = ItemPriceFormatted;
        revenueEvent.Store = Store;
        // Quantity is fixed at one and the transaction id is left empty, so each call records a
        // single purchase.
        revenueEvent.TransactionId = String.Empty;
        revenueEvent.Currency = Currency;
        analyticsManager.RecordEvent(revenueEvent);
    }

    void OnApplicationFocus(bool focus)
    {
        // Focus events can arrive before Start has created the manager; the null check skips those
        // events.
        if (analyticsManager != null)
        {
            if (focus)
                analyticsManager.ResumeSession();
            else
                analyticsManager.PauseSession();
        }
    }

    public void trackRevenueEvent(string PayKey)
    {
        RecordPayment(SingleInstance<ClientDataManager>.Instance.getPaymentPrice(PayKey),
            PayKey,
            SingleInstance<ClientDataManager>.Instance.getPaymentPriceString(PayKey),
            SingleInstance<GameManager>.Instance.GameStore.ToString(),
            SingleInstance<ClientDataManager>.Instance.getPaymentCurrency(PayKey));
    }

}
