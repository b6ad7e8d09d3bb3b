// Stand-in for OpenIAB's Inventory (outside code): what a store query found, the player's purchases and the skus' details.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
    public class Inventory
    {
        internal readonly List<Purchase> purchases = new List<Purchase>();
        internal readonly Dictionary<string, SkuDetails> details = new Dictionary<string, SkuDetails>();

        internal Inventory() { }

        public List<SkuDetails> GetAllAvailableSkus() { return new List<SkuDetails>(details.Values); }
        public List<Purchase> GetAllPurchases() { return new List<Purchase>(purchases); }
        public Purchase GetPurchase(string sku) { return purchases.Find(p => p.Sku == sku); }
        public SkuDetails GetSkuDetails(string sku) { SkuDetails d; details.TryGetValue(sku, out d); return d; }
    }
}
