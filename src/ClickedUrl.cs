/// <summary>
/// Pairs a click link with how it opens: WEB as a notice page number, BROWSER as a direct URL.
/// </summary>
public class ClickedUrl
{
    public enum ViewOnline
    {
        WEB = 0,
        BROWSER = 1,
    }
    
    public ClickedUrl(string _clickedUrl, ViewOnline eKey)
    {
        this.ClicUrl = _clickedUrl;
        this.eKey = eKey;
    }
    public string ClicUrl { get; set; }
    public ViewOnline eKey { get; set; }
}
