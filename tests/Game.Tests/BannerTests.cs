/*
 * Exercises the banner kinds against shared game state that each test sets inline: the current
 * time and date, the player's level and buy counts, client data and language. Image banners are
 * checked for when they may show. Clicks are checked for the web-view call they log. Packages are
 * checked for buy limits and premium timing, and summon banners for how RequestBanner brings the
 * image folder in line with a test server. Image files are written under
 * GameManager.ExternalAssetPath through Saved, so a banner can find its picture on disk before it
 * is asked to show.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class BannerTests : DataTestBase
{
    /// <summary>
    /// A banner record in the single-quoted form J reads; the 3 at its head matches the img_3.png
    /// file and the 12_BI_3 client-data key used below.
    /// </summary>
    const string Link = "[3, 1, 'http://127.0.0.1/event', 'http://127.0.0.1/banner/img_3.png', 20, 3, 1, 1, 5]";

    /// <summary>
    /// Creates the folder under ExternalAssetPath when it is missing (CreateDirectory does nothing
    /// if it exists), overwrites any file of that name and returns the full path so a test can
    /// check it later.
    /// </summary>
    static string Saved(string folder, string name, byte[] data)
    {
        string path = Path.Combine(Directory.CreateDirectory(Path.Combine(GameManager.ExternalAssetPath, folder)).FullName, name);
        File.WriteAllBytes(path, data);
        return path;
    }

    [Fact]
    public void ImageBannerShowsOncePerViewTypeInItsLevelRangeAfterItsSavedTimeWithItsImage()
    {
        User player = LoggedIn(12, 10);
        Game.NowTime = 1000;
        BannerImage banner = new BannerImage(J(Link), player.No);
        // Hidden while neither the image file nor the saved time exists.
        Assert.False(banner.IsEnableView(Banner.ENUM_VIEW_TYPE.LOBBY));
        Saved("BannerImage", "img_3.png", GameServer.Server.Png(64, 20));
        // A saved time of 2000, later than NowTime 1000, keeps the banner hidden; 500, earlier,
        // leaves level and view type to decide the later checks.
        SingleInstance<ClientDataManager>.Instance.setGameClientData("12_BI_3", "2000");
        Assert.False(banner.IsEnableView(Banner.ENUM_VIEW_TYPE.LOBBY));
        SingleInstance<ClientDataManager>.Instance.setGameClientData("12_BI_3", "500");
        Assert.False(banner.IsEnableView(Banner.ENUM_VIEW_TYPE.PREMIUM_SHOP));
        // Levels 21 and 4 fall outside the banner's range while 20 is inside it.
        player.Level.Value = 21;
        Assert.False(banner.IsEnableView(Banner.ENUM_VIEW_TYPE.LOBBY));
        player.Level.Value = 4;
        Assert.False(banner.IsEnableView(Banner.ENUM_VIEW_TYPE.LOBBY));
        player.Level.Value = 20;
        Assert.True(banner.IsEnableView(Banner.ENUM_VIEW_TYPE.LOBBY));
        // The same view type gives true only once; SHOP is a different type and still gets its own
        // showing.
        Assert.False(banner.IsEnableView(Banner.ENUM_VIEW_TYPE.LOBBY));
        Assert.True(banner.IsEnableView(Banner.ENUM_VIEW_TYPE.SHOP));
        // The texture is read from the 64 by 20 picture saved above.
        Assert.Equal(20, banner.GetTexture("BannerImage/img_3.png").height);
    }

    [Fact]
    public void ClicksOpenTheWebViewAtTheLinkOrTheNoticePage()
    {
        BannerScript script = new GameObject("Banner").AddComponent<BannerScript>();
        script.banner = new BannerImage(J(Link), 12);
        // OnClick, sent as a Unity message, logs the device bridge call with the banner's link and
        // no title bar.
        Assert.Contains("[Device] com.selberix.webview.Bridge.startWebView(WebViewObject, http://127.0.0.1/event, null, NO_TITLE_BAR)",
            Log(() => script.gameObject.SendMessage("OnClick")));
        // A notice builds its page address from its no field; once the language is kr the language
        // appears as a path segment, while the first call has none.
        BannerNotice notice = new BannerNotice(J("{'image_name': 'http://127.0.0.1/notice_7.png', 'no': '7', 'link_type': 0}"));
        Assert.Contains("startWebView(WebViewObject, http://127.0.0.1:8080/notice/view.php?no=7, null, TITLE_BAR_01)", Log(notice.OnClick));
        Game.GameLanguage = "kr";
        Assert.Contains("http://127.0.0.1:8080/notice/kr/view.php?no=7", Log(notice.OnClick));
        // Language is shared game state, so it is set back before the next call.
        Game.GameLanguage = "en";
        // A package banner's click writes nothing to the log.
        Assert.Equal("", Log(new BannerPackage(J("[7, 2, [2], 'p.png', 0, 1, 0, 0, 0]"), 12).OnClick));
    }

    [Fact]
    public void PackagesSellUpToTheirLimitAndMonthlyPacksAfterThePremiumEnds()
    {
        User player = LoggedIn(12, 10);
        Game.NowDate = new DateTime(2026, 8, 1);
        Saved("BannerImage", "p.png", new byte[0]);
        const string Package = "[7, 2, [2, 3], 'p.png', 0, 1, 0, 0, 0]";
        BannerPackage package = new BannerPackage(J(Package), 12);
        // Entry 0 of the package is priced at 4.99.
        Assert.Equal(4.99f, package.PayPrice(0));
        // Keys 7-0 and 7-1 cover the package's two entries; with both at 2 the package is hidden,
        // and after 7-1 drops to 1 a newly built banner shows.
        player.setJsonData(J("{'user_data': {'package_buy': {'7-0': 2, '7-1': 2}}}"));
        Assert.False(package.IsEnableView(Banner.ENUM_VIEW_TYPE.LOBBY));
        player.PackageBannerBuyCountDic["7-1"] = 1;
        Assert.True(new BannerPackage(J(Package), 12).IsEnableView(Banner.ENUM_VIEW_TYPE.LOBBY));

        string done = SingleInstance<StringManager>.Instance.getString("BuyComplete");
        SpecialPackage special = new SpecialPackage(J("[8, 1, [2], 's.png', 0, 1, 0, 0, 5, 'Starter', '2026-09-01 00:00:00', 0, 2, {'10': {'no': 1001, 'count': 100}}, 1]"));
        // Buyable at level 10; at level 4 it is not, yet its status still shows the price rather
        // than the completion text.
        Assert.True(special.IsEnableBuy(0));
        player.Level.Value = 4;
        Assert.False(special.IsEnableBuy(0));
        Assert.Equal("$4.99", special.getStatusString(0));
        player.Level.Value = 10;
        // One recorded buy of entry 0 ends buying and switches the status to the BuyComplete
        // string.
        player.PackageBannerBuyCountDic["8-0"] = 1;
        Assert.False(special.IsEnableBuy(0));
        Assert.Equal(done, special.getStatusString(0));

        SpecialPackage monthly = new SpecialPackage(J("[9, 0, [3], 'm.png', 0, 1, 0, 0, 0, 'Monthly', '2026-09-01 00:00:00', 1, 3, {}, 0]"));
        // Premium ends one day after NowDate, so the monthly pack cannot be bought and reads as
        // bought; on the end day itself its price shows, so that day already counts as ended.
        player.setJsonData(J("{'user_data': {'premium_end_date': '2026-08-02 00:00:00'}}"));
        Assert.False(monthly.IsEnableBuy(0));
        Assert.Equal(done, monthly.getStatusString(0));
        Game.NowDate = new DateTime(2026, 8, 2);
        Assert.Equal("$9.99", monthly.getStatusString(0));
    }

    [Fact]
    public void SummonBannersDropStaleFilesFetchMissingOnesAndForgetWhatCannotBeFetched()
    {
        GameServer.Server server = StartServer();
        User player = LoggedIn(12, 10);
        // A file the list does not name, with its .meta companion, should be removed; summon_1 is
        // cached with one byte so any re-download would show.
        string stale = Saved("BannerSummon", "old.png", new byte[1]);
        Saved("BannerSummon", "old.png.meta", new byte[1]);
        string cached = Saved("BannerSummon", "summon_1.png", new byte[1]);
        // The third image is the one expected to be dropped from the list.
        foreach (string name in new[] { "summon_1.png", "summon_2.png", "summon_9.png" })
            player.SummonBannerList.Add(new BannerSummon(J("{'b_n': 1, 'b_url': '" + server.Url + "banner/" + name + "'}")));
        int called = 0;
        string log = Log(() =>
        {
            // Adds 10 so that running this callback would show in the total; the final count of 1
            // means only the second call's callback ran, and only once.
            BannerSummon.RequestBanner(player.SummonBannerList, () => called += 10);
            // A second call while the downloads run joins them: each image once, one callback, its own.
            BannerSummon.RequestBanner(player.SummonBannerList, () => called++);
            // Waits for a callback, then one more second so a late or repeated one would still be
            // counted.
            Until(() => called > 0);
            Player.Wait(1f);
        });
        Assert.Equal(1, called);
        // summon_2 was requested once despite two calls, and summon_1 kept its single cached byte,
        // so it was not fetched again.
        Assert.Single(log.Split('\n'), line => line.Contains("GET banner/summon_2.png"));
        Assert.False(File.Exists(stale) || File.Exists(stale + ".meta"));
        Assert.Single(File.ReadAllBytes(cached));
        Assert.Equal(server.Files["banner/summon_2.png"], File.ReadAllBytes(cached.Replace("summon_1", "summon_2")));
        Assert.Equal(new[] { "summon_1.png", "summon_2.png" }, player.SummonBannerList.ConvertAll(b => b.ImageName));
        server.Stop();
    }
}
