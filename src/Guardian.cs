using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Guardian : MonoBehaviour
{
    public int Power { get; set; }
}
