/*
 * A price record: the constructor sets the numeric price, its display string and the currency, and
 * the private setters keep code outside the class from changing them afterward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class PaymentData
{
    public PaymentData(float price, string priceString, string currency)
    {
        Price = price;
        PriceString = priceString;
        Currency = currency;
    }

    public float Price { get; private set; }
    public string PriceString { get; private set; }
    public string Currency { get; private set; }
}
