using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Shows a web page over the game through the device's web view plugin.
/// </summary>
public class PLWebViewPlugin : MonoBehaviour
{
    public enum PLWebViewType
    {
        NO_TITLE_BAR,
        TITLE_BAR_01,
    }

    /// <summary>
    /// The device answers to this object by name.
    /// </summary>
    public void startWebView(string url, string title, PLWebViewPlugin.PLWebViewType type)
    {
        AndroidJavaClass bridgeClass = new AndroidJavaClass("com.selberix.webview.Bridge");
        bridgeClass.CallStatic("startWebView", gameObject.name, url, title, type.ToString());
    }
}
