using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Talks to the game server: form fields posted to ServerUrl + api, a JSON reply. Each request runs
/// as a coroutine that waits frames until the answer is in.
/// </summary>
public class NetworkManager : SingleInstance<NetworkManager>
{
    static readonly HttpClient Client = new HttpClient();

    // Runs the coroutines; made again after the scene is cleared.
    class NetworkRunner : MonoBehaviour { }
    NetworkRunner _Runner;

    NetworkRunner Runner
    {
        get
        {
            if (_Runner == null)
            {
                GameObject go = new GameObject("NetworkManager");
                GameObject.DontDestroyOnLoad(go);
                _Runner = go.AddComponent<NetworkRunner>();
            }
            return _Runner;
        }
    }

    /// <summary>
    /// Sends the fields (and the player's number once logged in) with Popup_Loading shown. The
    /// reply's clock and user data are applied, and the open popups shown again, before callback gets
    /// the reply. When the server cannot be reached a message says so; with offerResend (a payment) it
    /// offers to send again.
    /// </summary>
    public void requestApi(string api, Dictionary<string, string> body, Action<JSONNode> callback, Popup_Loading.LoadingType loadingType = Popup_Loading.LoadingType.Basic, WWWEx.ENUM_PROGRESS_TYPE progressType = WWWEx.ENUM_PROGRESS_TYPE.API, bool offerResend = false)
    {
        Runner.StartCoroutine(RequestApiProcess(api, body, callback, loadingType, progressType, offerResend));
    }

    IEnumerator RequestApiProcess(string api, Dictionary<string, string> body, Action<JSONNode> callback, Popup_Loading.LoadingType loadingType, WWWEx.ENUM_PROGRESS_TYPE progressType, bool offerResend)
    {
        Dictionary<string, string> fields = body == null ? new Dictionary<string, string>() : new Dictionary<string, string>(body);
        User player = MonoSingleInstance<AccountManager>.Instance.Player;
        if (player != null)
            fields["user_no"] = player.No.ToString();

        PopupInstance<Popup_Loading>.Show();
        Task<string> task = Post(SingleInstance<GameManager>.Instance.ServerUrl + api, fields);
        while (!task.IsCompleted)
            yield return null;
        PopupInstance<Popup_Loading>.Hide();

        JSONNode data = null;
        if (task.Status == TaskStatus.RanToCompletion)
        {
            try { data = JSON.Parse(task.Result); }
            catch (FormatException) { }
        }

        if (data == null)
        {
            Debug.LogError(CommonNew.StrBuilder.AppendFormat("[NetworkManager] {0} failed: {1}", api, Failure(task)).ToString());
            string message = SingleInstance<StringManager>.Instance.getString("NetworkError");
            if (offerResend)
                PopupInstance<Popup_Message>.Show().setPopupConfirm(message, () => requestApi(api, body, callback, loadingType, progressType, offerResend));
            else
                PopupInstance<Popup_Message>.Show().setMessage(message);
            yield break;
        }

        if (data["now_time"] != null)
            SingleInstance<GameManager>.Instance.NowTime = data["now_time"].AsDouble;
        if (player != null)
        {
            player.setJsonData(data);
            SingleInstance<PopupManager>.Instance.UpdatePopups();
        }

        callback(data);
    }

    static string Failure(Task task)
    {
        return task.IsFaulted ? task.Exception.InnerException.Message : task.IsCanceled ? "timed out" : "not a JSON reply";
    }

    static async Task<string> Post(string url, Dictionary<string, string> fields)
    {
        HttpResponseMessage response = await Client.PostAsync(url, new FormUrlEncodedContent(fields));
        response.EnsureSuccessStatusCode();
        return await response.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// Downloads the file at url into ExternalAssetPath/folderName under its own name, then calls
    /// back with {"file": path}, or {"error": text} when it could not.
    /// </summary>
    public void requestImage(string url, Action<JSONNode> callback, string folderName)
    {
        Runner.StartCoroutine(RequestImageProcess(url, callback, folderName));
    }

    IEnumerator RequestImageProcess(string url, Action<JSONNode> callback, string folderName)
    {
        Task<byte[]> task = Client.GetByteArrayAsync(url);
        while (!task.IsCompleted)
            yield return null;

        JSONClass data = new JSONClass();
        if (task.Status == TaskStatus.RanToCompletion)
        {
            string folder = Path.Combine(GameManager.ExternalAssetPath, folderName);
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, url.Substring(url.LastIndexOf('/') + 1));
            File.WriteAllBytes(file, task.Result);
            data.Add("file", file);
        }
        else
        {
            Debug.LogError(CommonNew.StrBuilder.AppendFormat("[NetworkManager] {0} failed: {1}", url, Failure(task)).ToString());
            data.Add("error", Failure(task));
        }
        callback(data);
    }
}
