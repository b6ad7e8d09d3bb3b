using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Popup_ShopBuyResult : PopupInstance<Popup_ShopBuyResult>
{
    public Item UserItem { get; set; }
}
