/*
 * Keeps a stack of background sprites pushed by UI screens. Each Common_Init owner holds at most
 * one entry. setBg paints a sprite with the most recently pushed background, or with a black color
 * box when the stack is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBgManager : MonoSingleInstance<UIBgManager>
{
    public class BackGround
    {
        protected BackGround() { }
        public BackGround(UIAtlas Atlas, string SpriteName)
        {
            _Atlas = Atlas;
            _SpriteName = SpriteName;
        }

        private UIAtlas _Atlas;
        private string _SpriteName;
        public UIAtlas Atlas { get { return _Atlas; } }
        public string SpriteName { get { return _SpriteName; } }
    }

    private List<BackGround> BgList;
    private Dictionary<Common_Init, BackGround> BgDic;

    protected override void Awake()
    {
        base.Awake();

        // The collections are created in Awake, so setBg, PushBg and PopBg need Awake to have run.
        BgList = new List<BackGround>();
        BgDic = new Dictionary<Common_Init, BackGround>();
    }

    public void setBg(UISprite sprite)
    {
        if (BgList.Count > 0)
        {
            // The last list entry is the top of the stack.
            BackGround Bg = BgList[BgList.Count - 1];
            sprite.atlas = Bg.Atlas;
            sprite.spriteName = Bg.SpriteName;
            sprite.color = Color.white;
        }
        else
        {
            sprite.atlas = Resources.Load<UIAtlas>("UI/ColorBox/UI_ColorBox_Atlas");
            sprite.spriteName = "color_box";
            sprite.color = Color.black;
        }
    }

    public void PushBg(Common_Init target, BackGround data)
    {
        if (BgDic.ContainsKey(target))
        {
            // Pushing again for the same owner replaces its old background and moves the new one
            // to the top.
            BgList.Remove(BgDic[target]);
            BgList.Add(data);

            BgDic[target] = data;
        }
        else
        {
            BgList.Add(data);
            BgDic.Add(target, data);
        }
    }
    public void PopBg(Common_Init target)
    {
        if (BgDic.ContainsKey(target))
        {
            BackGround data = BgDic[target];

            // Removes the owner's entry wherever it sits, so the top can fall back to an earlier
            // background; unknown owners are ignored.
            BgList.Remove(data);
            BgDic.Remove(target);
        }
    }
}
