using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class PLWebViewPlugin : MonoBehaviour
{
    public void startWebView(string url, string title, PLWebViewPlugin.PLWebViewType type) { throw new System.NotImplementedException("game data and server"); }

    public enum PLWebViewType
    {
        NO_TITLE_BAR,
        TITLE_BAR_01,
    }
}
