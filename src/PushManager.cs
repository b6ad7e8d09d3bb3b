using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class PushManager : SingleInstance<PushManager>
{
    public bool IsPush { get; set; }
    public bool IsPushNight { get; set; }
}
