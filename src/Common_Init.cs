using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Common_Init : Common_Cached
{
    protected virtual void onInit() { }
    protected virtual void onStart() { }
}
