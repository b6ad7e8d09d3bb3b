/*
 * Declares only the progress type of a request, whose single value is API.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class WWWEx
{

    public enum ENUM_PROGRESS_TYPE
    {
        API,
    }
}
