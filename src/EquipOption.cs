using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// One option line of an equipment: its name and the value as shown (e.g. "+10%").
/// </summary>
public class EquipOption
{
    public EquipOption(string name, string valueComment)
    {
        OptionName = name;
        OptionValueComment = valueComment;
    }

    public string OptionName { get; private set; }
    public string OptionValueComment { get; private set; }
}
