// Stand-in for OpenIAB's OpenIAB (outside code, a store billing service that cannot run here): the store's products
// with their prices (Prices, a stand-in setting read once from STANDIN_STORE_PRICES, e.g. "jewel100=1.10 EUR;starter30=5.49
// EUR"; unset: the store sells nothing), what the player owns, and a log line for what the store would do. A purchase
// answers unpaid (failed) unless a test's own StandInRecordPaid has recorded that the player pays for it; a paid
// purchase is owned until consumed. Each call answers at once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace OnePF
{
    public static class OpenIAB
    {
        public static readonly Dictionary<string, string> Prices = (Environment.GetEnvironmentVariable("STANDIN_STORE_PRICES") ?? "")
            .Split(';', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2)).ToDictionary(p => p[0].Trim(), p => p[1].Trim());
        public static bool BillingSupported = true;

        static readonly Dictionary<string, string> mapped = new Dictionary<string, string>();
        static readonly Dictionary<string, string> paid = new Dictionary<string, string>();
        static readonly List<Purchase> owned = new List<Purchase>();
        static bool setUp;

        public static void mapSku(string sku, string storeName, string storeSku)
        {
            mapped[sku] = storeSku;
            Debug.Log("[OpenIAB] mapSku " + sku + " -> " + storeName + " " + storeSku);
        }

        public static void init(Action<bool, string> done)
        {
            setUp = BillingSupported;
            string message = setUp ? "billing supported" : "billing not supported";
            Debug.Log("[OpenIAB] init: " + message);
            done(setUp, message);
        }

        public static bool areSubscriptionsSupported()
        {
            return setUp;
        }

        // The owned purchases, and the details of the skus asked for (else the mapped ones) and the owned ones that the
        // store sells.
        public static void queryInventory(string[] skus, Action<bool, Inventory> done)
        {
            Inventory inventory = new Inventory();
            inventory.purchases.AddRange(owned);
            foreach (string sku in (skus ?? mapped.Keys.ToArray()).Concat(owned.Select(p => p.Sku)).Where(Prices.ContainsKey))
            {
                string[] price = Prices[sku].Split(' ');
                inventory.details[sku] = new SkuDetails { Sku = sku, Title = sku, Price = Prices[sku], PriceValue = price[0], CurrencyCode = price[1] };
            }
            Debug.Log("[OpenIAB] queryInventory: owned " + owned.Count + ", details " + inventory.details.Count);
            done(true, inventory);
        }

        public static void purchaseProduct(string sku, string developerPayload, Action<bool, Purchase> done)
        {
            string receipt;
            if (!paid.TryGetValue(sku, out receipt))
            {
                Debug.Log("[OpenIAB] purchase " + sku + ": not paid, purchase failed");
                done(false, null);
                return;
            }
            paid.Remove(sku);
            Purchase purchase = new Purchase
            {
                Sku = sku, Receipt = receipt, PurchaseState = 0,
                OriginalJson = "{\"productId\":\"" + sku + "\",\"purchaseToken\":\"" + receipt + "\",\"purchaseState\":0}",
            };
            owned.Add(purchase);
            Debug.Log("[OpenIAB] purchase " + sku + ": paid, receipt " + receipt);
            done(true, purchase);
        }

        public static void consumeProduct(Purchase purchase, Action<bool, Purchase> done)
        {
            bool consumed = owned.Remove(purchase);
            Debug.Log("[OpenIAB] consume " + (purchase == null ? "nothing" : purchase.Sku) + (consumed ? "" : ": not owned"));
            done(consumed, purchase);
        }

        // Stand-in only, for a test's own call: the player pays for the next purchase of sku, with this receipt.
        public static void StandInRecordPaid(string sku, string receipt)
        {
            paid[sku] = receipt;
        }

        // Stand-in only: the store as a new device finds it.
        public static void StandInReset()
        {
            Prices.Clear();
            mapped.Clear();
            paid.Clear();
            owned.Clear();
            BillingSupported = true;
            setUp = false;
        }
    }
}
