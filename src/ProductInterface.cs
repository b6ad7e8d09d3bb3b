/*
 * What a purchasable product exposes: its buy currency type, a pay key, a tag for each buy or sell
 * action, and a type string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public interface ProductInterface
{
    Item.ENUM_ITEM_BUY_TYPE ProductBuyType { get; }
    int ProductPayKey { get; }
    int ProductTag(ENUM_PRODUCT_ACTION_TYPE actionType);
    string ProductTypeString { get; }
}
