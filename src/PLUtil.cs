using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

namespace Selberix
{
    public static class PLUtil
    {
        public static void copyText(string text) { throw new System.NotImplementedException("login and platforms"); }
    }
}
