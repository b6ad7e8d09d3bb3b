using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using OnePF;

public class PLStore
{
    public PLStore() { }
    public void AddMapSku(List<string> skuList) { throw new System.NotImplementedException("billing"); }
    public bool areSubscriptionsSupported() { throw new System.NotImplementedException("billing"); }
    public void consumeProduct(Purchase purchase, Action<bool, Purchase> callback) { throw new System.NotImplementedException("billing"); }
    public void init(Action<bool, string> callback) { throw new System.NotImplementedException("billing"); }
    public bool IsInit { get; set; }
    public void paymentXimpay(string payKey, string receipt) { throw new System.NotImplementedException("billing"); }
    public void purchaseItem(string sku, string developerPayload, Action<bool, Purchase> callback) { throw new System.NotImplementedException("billing"); }
    public void queryInventory(Action<bool, Inventory> callback) { throw new System.NotImplementedException("billing"); }
    public void queryInventory(string[] skus, Action<bool, Inventory> callback) { throw new System.NotImplementedException("billing"); }
}
