/*
 * Notice banner that reads its image name, link and link type by JSON key.
 */
using SimpleJSON;

public class BannerNotice : BannerParent
{
    public BannerNotice(JSONNode data)
        : base(data["image_name"].Value, data["no"].Value, (ClickedUrl.ViewOnline)data["link_type"].AsInt)
    {
    }
}
