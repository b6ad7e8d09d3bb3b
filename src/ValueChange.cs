using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class ValueChange
{
    public int BeforeValue { get; set; }
    public int Value { get; set; }
}
