// Stand-in for OpenIAB's Purchase (outside code): a purchase the store reports, with its receipt.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
    public class Purchase
    {
        public string OriginalJson { get; set; }
        public int PurchaseState { get; set; }
        public string Receipt { get; set; }
        public string Sku { get; set; }
    }
}
