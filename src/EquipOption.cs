using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class EquipOption
{
    public string OptionName { get; set; }
    public string OptionValueComment { get; set; }
}
