/*
 * Base class for banners. It holds an image URL, the file name cut from that URL and an optional
 * click target. OnClick opens a web view in one of two ways: straight at the link for BROWSER, or
 * for WEB at a notice page built from the ServiceNoticeUrl client value with the link as its
 * number. GetTexture loads a file from the external asset folder into a new texture.
 */
using System;
using System.IO;
using SimpleJSON;
using UnityEngine;

public abstract class BannerParent
{
    public string FolderName;

    private string _ImageName;
    private string _ImageUrl;

    protected BannerParent() { }

    protected BannerParent(JSONNode _data)
        : this(_data["b_url"].Value, _data["l_url"], (ClickedUrl.ViewOnline)_data["l_type"].AsInt)
    {
    }

    protected BannerParent(string Url)
    {
        // A null Url throws, because ParseImageUrl calls methods on it.
        ParseImageUrl(Url, out this._ImageUrl, out this._ImageName);
    }

    protected BannerParent(string _ImageUrl, string _clickedUrl, ClickedUrl.ViewOnline eKey)
        : this(_ImageUrl)
    {
        this.clickedUrl = new ClickedUrl(_clickedUrl, eKey);
    }

    protected ClickedUrl clickedUrl;

    public void OnClick()
    {
        // Banners with no link object or an empty link ignore clicks.
        if (this.clickedUrl != null && !string.IsNullOrEmpty(this.clickedUrl.ClicUrl))
        {
            switch (this.clickedUrl.eKey)
            {
                case ClickedUrl.ViewOnline.BROWSER:
                    PLServiceManager.WebView.startWebView(this.clickedUrl.ClicUrl, null, PLWebViewPlugin.PLWebViewType.NO_TITLE_BAR);
                    break;

                case ClickedUrl.ViewOnline.WEB:
                    // The link text becomes the no query value, so link 42 opens view.php?no=42
                    // under the notice base address.
                    var url = CommonNew.StrBuilder.AppendFormat("{0}view.php?no={1}",
                        SingleInstance<ClientDataManager>.Instance.getFlexibleClientData("ServiceNoticeUrl"),
                        this.clickedUrl.ClicUrl).ToString();

                    PLServiceManager.WebView.startWebView(url, null, PLWebViewPlugin.PLWebViewType.TITLE_BAR_01);
                    break;
            }
        }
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

    /// <summary>
    /// 원격 서버 주소에서 파일명과 주소를 추출
    /// </summary>
    /// <param name="Url">원격 서버 주소</param>
    /// <param name="ImageUrl">주소</param>
    /// <param name="ImageName">파일명</param>
    public void ParseImageUrl(string Url, out string ImageUrl, out string ImageName)
    {
        ImageUrl = Url;
        // Keeps the text after the last slash; with no slash LastIndexOf returns -1 and the whole
        // URL becomes the name.
        ImageName = ImageUrl.Substring(ImageUrl.LastIndexOf('/') + 1);
    }

    public Texture GetTexture(string _path)
    {
        var fullPath = CommonNew.StrBuilder.AppendFormat("{0}/{1}", GameManager.ExternalAssetPath, _path).ToString();
        if (File.Exists(fullPath))
        {
            // The 2x2 size is only a starting size, because LoadImage resizes the texture to match
            // the decoded image.
            Texture2D texture = new Texture2D(2, 2, TextureFormat.RGBA32, false);

            FileStream rs = new FileStream(fullPath, FileMode.Open, FileAccess.Read, FileShare.Read);

            byte[] buf = new byte[rs.Length];
            rs.Read(buf, 0, buf.Length);
            texture.LoadImage(buf);
            rs.Close();
            rs.Dispose();
            rs = null;
            buf = null;

            return texture;
        }

        // Returns null when the file is missing, so callers must check the result.
        return null;
    }
}
