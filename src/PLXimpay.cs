using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// A carrier (XimPay) payment the server holds for the player and has not delivered yet: one entry of
/// ximpay_inventory.
/// </summary>
public class PLXimpay
{
    public PLXimpay(JSONNode data)
    {
        cbParam = data["cb_param"].Value;
        payKey = data["pay_key"].Value;
        payKeyNo = data["pay_key_no"].AsInt;
        title = data["title"].Value;
    }

    public string cbParam { get; private set; }
    public string payKey { get; private set; }
    public int payKeyNo { get; private set; }
    public string title { get; private set; }
}
