/*
 * Forwards clicks on this UI object to the OnClick of its assigned banner.
 */
using UnityEngine;

public class BannerScript : Common_Init
{
    public string strAtlasName;
    public string SpriteName;
    public UITexture Texture;

    public BannerParent banner;

    void OnClick()
    {
        banner.OnClick();
    }
}
