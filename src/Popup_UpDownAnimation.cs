using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Popup_UpDownAnimation<T> : PopupInstance<T>
{
    protected virtual void FinishMoveOn() { }
}
