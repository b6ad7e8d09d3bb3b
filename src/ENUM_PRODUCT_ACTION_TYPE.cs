/*
 * Says whether a product is being bought or sold; ProductTag takes it as its argument.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public enum ENUM_PRODUCT_ACTION_TYPE
{
    BUY,
    SELL,
}
