using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The giant of the giant battle, known by its number.
/// </summary>
public class Giant
{
    int _GiantNo;

    public Giant(int giantNo)
    {
        _GiantNo = giantNo;
    }
}
