using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Cell_ItemDefaultInfo : Common_Init
{
    public void setItemInfo() { throw new System.NotImplementedException("popup framework"); }
    public void SetMaterialItemUserObj(Item item) { throw new System.NotImplementedException("popup framework"); }
    public CommonObj UserObj { get; set; }
}
