using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Popup_Loading : PopupInstance<Popup_Loading>
{

    public enum LoadingType
    {
        Basic,
    }
}
