/*
 * Extends CreatureBasic with a check for whether any EtcOptionOrderList entry has the given
 * OptionType; an empty list gives false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class CreatureBasicInfo : CreatureBasic
{
    public bool isExistEtcOption(ENUM_ETC_OPTION option)
    {
        return EtcOptionOrderList.Exists(o => o.OptionType == option);
    }
}
