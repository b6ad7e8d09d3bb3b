// Stand-in for OpenIAB's Inventory (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
    public class Inventory
    {
        public List<SkuDetails> GetAllAvailableSkus() { throw new System.NotImplementedException("billing"); }
        public List<Purchase> GetAllPurchases() { throw new System.NotImplementedException("billing"); }
        public Purchase GetPurchase(string sku) { throw new System.NotImplementedException("billing"); }
        public SkuDetails GetSkuDetails(string sku) { throw new System.NotImplementedException("billing"); }
    }
}
