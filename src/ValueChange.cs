using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// A value that remembers what it was before its last change (a level before a level-up).
/// </summary>
public class ValueChange
{
    int _Value;

    public ValueChange(int value)
    {
        _Value = value;
        BeforeValue = value;
    }

    public int BeforeValue { get; private set; }

    public int Value
    {
        get { return _Value; }
        set
        {
            if (value == _Value)
                return;
            BeforeValue = _Value;
            _Value = value;
        }
    }
}
