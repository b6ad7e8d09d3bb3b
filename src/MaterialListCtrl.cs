using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class MaterialListCtrl
{

    public class Item_Material
    {
        public Item item;
        public int SelectedCnt { get; set; }
    }
}
