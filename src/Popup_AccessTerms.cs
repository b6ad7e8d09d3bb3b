using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Popup_AccessTerms : PopupInstance<Popup_AccessTerms>
{
    public Popup_AccessTerms.ENUM_ACCESSTERMS_TYPE Type { get; set; }

    public enum ENUM_ACCESSTERMS_TYPE
    {
        VIEW,
    }
}
