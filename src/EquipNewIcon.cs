using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class EquipNewIcon : MonoBehaviour
{
    public Equip.ENUM_EQUIP_TYPE SelectType { get; set; }
}
