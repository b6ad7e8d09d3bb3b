// Stand-in for OpenIAB's SkuDetails (outside code): a product's title and price as the store reports them.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
    public class SkuDetails
    {
        public string CurrencyCode { get; set; }
        public string Price { get; set; }
        public string PriceValue { get; set; }
        public string Sku { get; set; }
        public string Title { get; set; }
    }
}
