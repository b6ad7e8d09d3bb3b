using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class PaymentData
{
    public PaymentData(float price, string priceString, string currency) { }
}
