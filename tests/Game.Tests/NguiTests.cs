/*
 * Exercises three NGUI helpers without a scene. The background manager stacks backgrounds by owner
 * and falls back to a black colour box. The frame animation steps through atlas and sprite pairs
 * on a timer. The pivot sorter lays out a parent's widgets in a row with a gap, once on enable or
 * repeatedly when updating is turned on.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class NguiTests
{
    [Fact]
    public void UIBgManagerShowsTheNewestBackgroundElseABlackBox()
    {
        Player.Reset();
        UIBgManager bgs = UIBgManager.Instance;
        UISprite screen = new GameObject("Bg").AddComponent<UISprite>();
        UIAtlas atlas = new GameObject("LobbyAtlas").AddComponent<UIAtlas>();
        Common_Init lobby = new GameObject("Lobby").AddComponent<Common_Init>();
        Common_Init shop = new GameObject("Shop").AddComponent<Common_Init>();

        // With nothing pushed, setBg paints a black color_box sprite from UI_ColorBox_Atlas.
        bgs.setBg(screen);
        Assert.Equal("UI_ColorBox_Atlas", screen.atlas.name);
        Assert.Equal("color_box", screen.spriteName);
        Assert.Equal(Color.black, screen.color);

        bgs.PushBg(lobby, new UIBgManager.BackGround(atlas, "bg_lobby"));
        bgs.PushBg(shop, new UIBgManager.BackGround(atlas, "bg_shop"));
        bgs.setBg(screen);
        Assert.Equal("bg_shop", screen.spriteName);
        Assert.Same(atlas, screen.atlas);
        Assert.Equal(Color.white, screen.color);

        // Pushing again for lobby replaces its earlier entry and makes it the newest. That is why
        // popping lobby later leaves no background at all, not bg_lobby.
        bgs.PushBg(lobby, new UIBgManager.BackGround(atlas, "bg_lobby_night"));
        bgs.setBg(screen);
        Assert.Equal("bg_lobby_night", screen.spriteName);

        bgs.PopBg(shop);
        bgs.setBg(screen);
        Assert.Equal("bg_lobby_night", screen.spriteName);

        bgs.PopBg(lobby);
        bgs.setBg(screen);
        Assert.Equal("color_box", screen.spriteName);
    }

    [Fact]
    public void FrameSpriteAnimationCyclesItsFramesAndWraps()
    {
        Player.Reset();
        GameObject fx = new GameObject("Fx");
        UISprite sprite = fx.AddComponent<UISprite>();
        FrameSpriteAnimation anim = fx.AddComponent<FrameSpriteAnimation>();
        UIAtlas fire = new GameObject("FireAtlas").AddComponent<UIAtlas>();
        UIAtlas smoke = new GameObject("SmokeAtlas").AddComponent<UIAtlas>();
        anim.m_fTimeChangeFrequance = 0.1f;
        anim.m_RandomSpriteDataS = new[] { Frame(fire, "fire_1"), Frame(smoke, "smoke_1"), Frame(fire, "") };

        List<string> shown = new List<string>();
        // Frames change every 0.1 seconds and wrap after the third. The third frame's empty name
        // keeps the previous sprite name but switches the atlas, which gives FireAtlas/smoke_1.
        for (int i = 0; i < 5; i++)
        {
            Player.Frame(0.1f);
            shown.Add(sprite.atlas.name + "/" + sprite.spriteName);
        }
        Assert.Equal(new[] { "FireAtlas/fire_1", "SmokeAtlas/smoke_1", "FireAtlas/smoke_1", "FireAtlas/fire_1", "SmokeAtlas/smoke_1" }, shown);
    }

    /// <summary>
    /// Builds one animation frame from an atlas and a sprite name.
    /// </summary>
    static FrameSpriteAnimation.RandomSpriteData Frame(UIAtlas atlas, string name)
    {
        return new FrameSpriteAnimation.RandomSpriteData { f_Atlase = atlas, f_Sprite_Name = name };
    }

    [Fact]
    public void NguiPivotSortObjsLaysOutTheParentsWidgets()
    {
        Player.Reset();
        GameObject row = new GameObject("Row");
        UISprite icon = Child(row, "Icon").AddComponent<UISprite>();
        UILabel label = Child(row, "Label").AddComponent<UILabel>();
        icon.width = 40;
        icon.height = 40;
        label.width = 100;
        label.height = 20;

        GameObject host = new GameObject("Sorter");
        // The host is inactive while its fields are set, so the layout that runs on enable sees
        // Gap and parent.
        host.SetActive(false);
        NguiPivotSortObjs sort = host.AddComponent<NguiPivotSortObjs>();
        sort.Gap = 10f;
        sort.parent = row;
        host.SetActive(true);
        // Centred layout: the total width is 40 + 10 + 100 = 150, so the row starts at -75. The
        // icon is centred at -75 + 20 = -55, and the label starts at -35 + 10 = -25 and is centred
        // at 25.
        Assert.Equal(new Vector3(-55f, 0f, 0f), icon.transform.localPosition);
        Assert.Equal(new Vector3(25f, 0f, 0f), label.transform.localPosition);

        label.width = 60;
        // Without isUpdate the layout ran only on enable, so a later width change does not move
        // the label.
        Player.Wait(1f);
        Assert.Equal(new Vector3(25f, 0f, 0f), label.transform.localPosition);

        sort.isUpdate = true;
        sort.timeToUpdate = 0.5f;
        sort.SortType = UIWidget.Pivot.TopLeft;
        host.SetActive(false);
        host.SetActive(true);
        // TopLeft places each widget by its top-left corner. The icon sits at half its size, (20,
        // -20). The label starts at 40 + 10 = 50 and is centred at 50 + 30 = 80.
        Assert.Equal(new Vector3(20f, -20f, 0f), icon.transform.localPosition);
        Assert.Equal(new Vector3(80f, -10f, 0f), label.transform.localPosition);
        label.width = 100;
        Player.Wait(0.6f);
        // With isUpdate on and a 0.5 second interval, the new width of 100 centres the label at 50
        // + 50 = 100.
        Assert.Equal(new Vector3(100f, -10f, 0f), label.transform.localPosition);

        GameObject lone = new GameObject("Lone");
        lone.SetActive(false);
        NguiPivotSortObjs idle = lone.AddComponent<NguiPivotSortObjs>();
        lone.SetActive(true);
        Player.Wait(0.1f);
        // With no parent set, the sorter never fills its widget list.
        Assert.Null(idle.widgets);
    }

    /// <summary>
    /// Creates a GameObject parented under the given one, so the sorter finds it as a child.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }
}
