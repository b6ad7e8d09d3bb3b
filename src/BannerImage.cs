/*
 * Image banner with a link, read from a JSON array; its BannerKey joins user and banner numbers,
 * so user 7 and banner 3 give 7_BI_3.
 */
using SimpleJSON;

public class BannerImage : Banner
{
    private string _BannerKey;

    protected BannerImage() { }
    public BannerImage(JSONNode data, int UserNo)
        : base(data[0].AsInt, data[3].Value, data[4].AsInt, data[5].AsInt, data[6].AsInt, data[7].AsInt, data[8].AsInt, data[2].Value, (ClickedUrl.ViewOnline)data[1].AsInt)
    {
        this._BannerKey = CommonNew.StrBuilder.AppendFormat("{0}_BI_{1}", UserNo, BannerNo).ToString();
    }

    public override string BannerKey
    {
        get
        {
            return _BannerKey;
        }
    }
}
