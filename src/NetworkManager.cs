using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class NetworkManager : SingleInstance<NetworkManager>
{
    public void requestApi(string api, Dictionary<string, string> body, Action<JSONNode> callback, Popup_Loading.LoadingType loadingType = Popup_Loading.LoadingType.Basic, WWWEx.ENUM_PROGRESS_TYPE progressType = WWWEx.ENUM_PROGRESS_TYPE.API, bool flag = false) { throw new System.NotImplementedException("game data and server"); }
    public void requestImage(string url, Action<JSONNode> callback, string folderName) { throw new System.NotImplementedException("game data and server"); }
}
