using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class GlobalNavigation
{

    public enum ENUM_NAVI_TYPE
    {
        TEXT,
    }
}
