using System;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class BannerTests : DataTestBase
{
    const string Link = "[3, 1, \"http://127.0.0.1/event\", \"http://127.0.0.1/banner/img_3.png\", 20, 3, 1, 1, 5]";

    [Fact]
    public void ImageBannerShowsOncePerViewTypeInItsLevelRangeAfterItsSavedTimeWithItsImage()
    {
        User player = LoggedIn(12, 10);
        Game.NowTime = 1000;
        BannerImage banner = new BannerImage(JSON.Parse(Link), player.No);
        Assert.Equal("12_BI_3", banner.BannerKey);
        Assert.False(banner.IsEnableView(Banner.ENUM_VIEW_TYPE.LOBBY));

        Directory.CreateDirectory(Path.Combine(GameManager.ExternalAssetPath, "BannerImage"));
        File.WriteAllBytes(Path.Combine(GameManager.ExternalAssetPath, "BannerImage", banner.ImageName), GameServer.Server.Png(64, 20));
        SingleInstance<ClientDataManager>.Instance.setGameClientData(banner.BannerKey, "2000");
        Assert.False(banner.IsEnableView(Banner.ENUM_VIEW_TYPE.LOBBY));
        SingleInstance<ClientDataManager>.Instance.setGameClientData(banner.BannerKey, "500");
        Assert.False(banner.IsEnableView(Banner.ENUM_VIEW_TYPE.PREMIUM_SHOP));
        player.Level.Value = 21;
        Assert.False(banner.IsEnableView(Banner.ENUM_VIEW_TYPE.LOBBY));
        player.Level.Value = 4;
        Assert.False(banner.IsEnableView(Banner.ENUM_VIEW_TYPE.LOBBY));
        player.Level.Value = 20;
        Assert.True(banner.IsEnableView(Banner.ENUM_VIEW_TYPE.LOBBY));
        Assert.False(banner.IsEnableView(Banner.ENUM_VIEW_TYPE.LOBBY));
        Assert.True(banner.IsEnableView(Banner.ENUM_VIEW_TYPE.SHOP));

        Texture texture = banner.GetTexture("BannerImage/img_3.png");
        Assert.Equal(64, texture.width);
        Assert.Equal(20, texture.height);
        Assert.Null(banner.GetTexture("BannerImage/none.png"));
    }

    [Fact]
    public void ClicksOpenTheWebViewAtTheLinkOrTheNoticePage()
    {
        LoggedIn(12, 10);
        BannerScript script = new GameObject("Banner").AddComponent<BannerScript>();
        script.banner = new BannerImage(JSON.Parse(Link), 12);
        Assert.Contains("[Device] com.selberix.webview.Bridge.startWebView(WebViewObject, http://127.0.0.1/event, null, NO_TITLE_BAR)",
            Log(() => script.gameObject.SendMessage("OnClick")));

        BannerNotice notice = new BannerNotice(JSON.Parse("{\"image_name\":\"http://127.0.0.1/notice_7.png\",\"no\":\"7\",\"link_type\":0}"));
        Assert.Equal("notice_7.png", notice.ImageName);
        Assert.Contains("startWebView(WebViewObject, http://127.0.0.1:8080/notice/view.php?no=7, null, TITLE_BAR_01)", Log(notice.OnClick));

        BannerPackage package = new BannerPackage(JSON.Parse("[7, 2, [2], \"http://127.0.0.1/p.png\", 0, 1, 0, 0, 0]"), 12);
        Assert.DoesNotContain("startWebView", Log(package.OnClick));
    }

    [Fact]
    public void PackagesSellUpToTheirLimitAndMonthlyPacksAfterThePremiumEnds()
    {
        User player = LoggedIn(12, 10);
        Game.NowDate = new DateTime(2026, 8, 1);
        File.WriteAllBytes(Path.Combine(Directory.CreateDirectory(Path.Combine(GameManager.ExternalAssetPath, "BannerImage")).FullName, "p.png"), new byte[0]);
        BannerPackage package = new BannerPackage(JSON.Parse("[7, 2, [2, 3], \"http://127.0.0.1/p.png\", 0, 1, 0, 0, 0]"), 12);
        Assert.Equal(new List<string> { "7-0", "7-1" }, package.BuyKeyList);
        Assert.Equal(4.99f, package.PayPrice(0));
        Assert.Equal("$9.99", package.PayPriceString(1));
        Assert.Equal(0f, package.PayPrice(2));
        player.PackageBannerBuyCountDic["7-0"] = 2;
        player.PackageBannerBuyCountDic["7-1"] = 2;
        Assert.False(package.IsEnableView(Banner.ENUM_VIEW_TYPE.LOBBY));
        player.PackageBannerBuyCountDic["7-1"] = 1;
        Assert.False(package.IsEnableView(Banner.ENUM_VIEW_TYPE.LOBBY));
        Assert.True(new BannerPackage(JSON.Parse("[7, 2, [2, 3], \"http://127.0.0.1/p.png\", 0, 1, 0, 0, 0]"), 12).IsEnableView(Banner.ENUM_VIEW_TYPE.LOBBY));

        string done = SingleInstance<StringManager>.Instance.getString("BuyComplete");
        SpecialPackage special = new SpecialPackage(JSON.Parse(
            "[8, 1, [2], \"http://127.0.0.1/s.png\", 0, 1, 0, 0, 5, \"Starter\", \"2026-09-01 00:00:00\", 0, 2, {\"10\": {\"no\": 1001, \"count\": 100}}, 1]"));
        Assert.Equal(new DateTime(2026, 9, 1), special.endDate);
        Assert.Equal(100, special.levelPackageObjsDic["10"].AsItem.ItemAmount);
        Assert.True(special.isLevelPackage);
        Assert.True(special.IsEnableBuy(0));
        Assert.False(special.IsEnableBuy(1));
        player.Level.Value = 4;
        Assert.False(special.IsEnableBuy(0));
        Assert.Equal("$4.99", special.getStatusString(0));
        player.Level.Value = 10;
        player.PackageBannerBuyCountDic["8-0"] = 1;
        Assert.False(special.IsEnableBuy(0));
        Assert.Equal(done, special.getStatusString(0));

        SpecialPackage monthly = new SpecialPackage(JSON.Parse(
            "[9, 0, [3], \"http://127.0.0.1/m.png\", 0, 1, 0, 0, 0, \"Monthly\", \"2026-09-01 00:00:00\", 1, 3, {}, 0]"));
        player.setJsonData(JSON.Parse("{\"user_data\": {\"premium_end_date\": \"2026-08-02 00:00:00\"}}"));
        Assert.False(monthly.IsEnableBuy(0));
        Assert.Equal(done, monthly.getStatusString(0));
        Game.NowDate = new DateTime(2026, 8, 2);
        Assert.True(monthly.IsEnableBuy(0));
        Assert.Equal("$9.99", monthly.getStatusString(0));
    }

    [Fact]
    public void SummonBannersDropStaleFilesFetchMissingOnesAndForgetWhatCannotBeFetched()
    {
        GameServer.Server server = StartServer();
        try
        {
            User player = LoggedIn(12, 10);
            string folder = Directory.CreateDirectory(Path.Combine(GameManager.ExternalAssetPath, "BannerSummon")).FullName;
            File.WriteAllText(Path.Combine(folder, "old.png"), "stale");
            File.WriteAllText(Path.Combine(folder, "old.png.meta"), "stale");
            File.WriteAllText(Path.Combine(folder, "summon_1.png"), "cached");
            foreach (string name in new[] { "summon_1.png", "summon_2.png", "summon_9.png" })
                player.SummonBannerList.Add(new BannerSummon(JSON.Parse("{\"b_n\": 1, \"b_url\": \"" + server.Url + "banner/" + name + "\"}")));

            bool called = false;
            BannerSummon.RequestBanner(player.SummonBannerList, () => called = true);
            Until(() => called);

            Assert.False(File.Exists(Path.Combine(folder, "old.png")));
            Assert.False(File.Exists(Path.Combine(folder, "old.png.meta")));
            Assert.Equal("cached", File.ReadAllText(Path.Combine(folder, "summon_1.png")));
            Assert.Equal(server.Files["banner/summon_2.png"], File.ReadAllBytes(Path.Combine(folder, "summon_2.png")));
            Assert.Equal(new[] { "summon_1.png", "summon_2.png" }, player.SummonBannerList.ConvertAll(b => b.ImageName));
        }
        finally { server.Stop(); }
    }
}
