using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Giant
{
    public Giant(int giantNo) { }
}
