using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

namespace Selberix
{
    public static class PLUtil
    {
        /// <summary>
        /// Puts the text on the device's clipboard through the native bridge.
        /// </summary>
        public static void copyText(string text)
        {
            AndroidJavaClass bridgeClass = new AndroidJavaClass("com.selberix.util.Bridge");
            bridgeClass.CallStatic("copyText", text);
        }
    }
}
