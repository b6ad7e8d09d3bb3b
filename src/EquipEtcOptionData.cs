/*
 * Describes an equipment option by image, kind, name and ENUM_ETC_OPTION number, all public
 * fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class EquipEtcOptionData
{
    public string OptionImage;
    public int OptionKind;
    public string OptionName;
    public ENUM_ETC_OPTION OptionNo;
}
