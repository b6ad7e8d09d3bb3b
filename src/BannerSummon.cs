/*
 * Holds summon banner entries and downloads their images one at a time into the BannerSummon
 * folder under the external asset path. RequestBanner first deletes files in that folder that no
 * listed banner names, then queues the URLs of missing images in a static list. RequestBannerImage
 * asks NetworkManager for the first URL, and each response removes that URL and requests the next.
 * When the queue is empty, the player's summon banners whose files are still missing are dropped
 * and the stored callback runs. All of this state is static, so overlapping calls share one queue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;
using UnityEngine;

public class BannerSummon
{
    private int _BannerNo;
    private string _ImageName;
    private string _ImageUrl;

    protected BannerSummon() { }
    public BannerSummon(JSONNode data)
    {
        _BannerNo = data["b_n"].AsInt;
        _ImageUrl = data["b_url"].Value;
        _ImageName = ImageUrl.Substring(ImageUrl.LastIndexOf('/') + 1);
    }
    
    public string ImageName
    {
        get
        {
            return _ImageName;
        }
    }

    public string ImageUrl
    {
        get
        {
            return _ImageUrl;
        }
    }

    static List<string> _RequestImageUrl = new List<string>();
    static List<string> RequestImageUrl
    {
        get
        {
            return _RequestImageUrl;
        }
    }

    static System.Action _Callback;

    public static void RequestBanner(List<BannerSummon> BannerList, System.Action Callback)
    {
        // A later call replaces the callback, so only the latest caller is notified.
        _Callback = Callback;
        // A call while downloads are pending adds to the running queue and leaves the requests to it.
        bool IsRequesting = RequestImageUrl.Count > 0;
        string Path = System.IO.Path.Combine(GameManager.ExternalAssetPath,"BannerSummon");

        if (!System.IO.Directory.Exists(Path))
        {
            System.IO.Directory.CreateDirectory(Path);
        }
        else
        {
            DirectoryInfo dirinfo = new DirectoryInfo(Path);
            var Files = dirinfo.GetFiles();
            for (int i = 0; i < Files.Length; i++)
            {
                string checkFileName = Files[i].Name;
                // A name that starts with a dot leaves an empty first part and is skipped, like
                // .meta files.
                var SplitData = checkFileName.Split('.');
                // 메타 파일이거나 SplitData가 이상할때
                if (SplitData[SplitData.Length - 1].CompareTo("meta") == 0 || SplitData[0].Length == 0)
                {
                    continue;
                }
                // 배너정보에 있을때
                var addCheck = BannerList.Find(delegate(BannerSummon targetData) { return targetData.ImageName.CompareTo(checkFileName) == 0; });
                if (addCheck != null)
                {
                    continue;
                }
                else
                {
                    var delFileName = CommonNew.StrBuilder1.AppendFormat("{0}/{1}", Path, checkFileName).ToString();
                    var delMetaFileName = CommonNew.StrBuilder1.AppendFormat("{0}/{1}.meta", Path, checkFileName).ToString();
                    // Removes the unlisted image and its .meta companion; File.Delete does nothing
                    // when a file is absent.
                    File.Delete(delFileName);
                    File.Delete(delMetaFileName);
                }
            }
        }

        for (int i = 0; i < BannerList.Count; i++)
        {
            string _FilePath = CommonNew.StrBuilder1.AppendFormat("{0}/{1}", Path, BannerList[i].ImageName).ToString();
            // Checking the queue as well keeps a URL that is already pending from being queued
            // twice.
            if (!File.Exists(_FilePath) && !RequestImageUrl.Contains(BannerList[i].ImageUrl))
            {
                RequestImageUrl.Add(BannerList[i].ImageUrl);
            }
        }

        if (!IsRequesting)
        {
            RequestBannerImage();
        }
    }

    private static void RequestBannerImage()
    {
        if (RequestImageUrl.Count > 0)
        {
            if (_ResponseHandler == null)
            {
                // The delegate is created once and reused for every request.
                _ResponseHandler = ResponseBannerImage;
            }
            SingleInstance<NetworkManager>.Instance.requestImage(RequestImageUrl[0], _ResponseHandler, "BannerSummon");
        }
        else
        {
            var list = MonoSingleInstance<AccountManager>.Instance.Player.SummonBannerList;

            var Path = System.IO.Path.Combine(GameManager.ExternalAssetPath, "BannerSummon");

            // Walks backward so that RemoveAt does not shift entries still waiting to be checked.
            for (int i = list.Count -1; i >= 0; i--)
            {
                string _FilePath = CommonNew.StrBuilder1.AppendFormat("{0}/{1}", Path, list[i].ImageName).ToString();
                if (!File.Exists(_FilePath))
                {
                    list.RemoveAt(i);
                }
            }

            if (_Callback != null)
            {
                _Callback();
            }
        }
    }

    private static System.Action<SimpleJSON.JSONNode> _ResponseHandler;
    static void ResponseBannerImage(SimpleJSON.JSONNode data)
    {
        // The head is removed whatever the response holds; if its file never arrived, the final
        // pass drops that banner from the player's list.
        RequestImageUrl.RemoveAt(0);
        RequestBannerImage();
    }
}
