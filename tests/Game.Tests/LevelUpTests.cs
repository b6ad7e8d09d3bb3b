/*
 * Drives the two player level popups in the frame player. The level-up popup's labels, its rewards
 * and its next-level previews are checked first. Its intro is then sampled frame by frame to get
 * the order of phases, and it must close by itself while a stage repeat is set. The reward list
 * popup is filled from the logged-in player, scrolled and filtered through its sort tab. Each
 * assertion reads widget state after the frames that `Player` has run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelUpTests : DataTestBase
{

    [Fact]
    public void LevelUpShowsBothLevelsAndRewardsThenSoundFadeAndSlideUnderPreventAndClosesInARepeat()
    {
        // The popup reads the level before the level-up as 7 and the current level as 8, as the
        // two label assertions show.
        LoggedIn(1, 7).Level.Value = 8;
        Popup_UserLevelUp popup = PopupInstance<Popup_UserLevelUp>.Show();
        Assert.Equal("Lv 7", popup.BeforeLevelLabel.text);
        Assert.Equal("Lv 8", popup.NowLevelLabel.text);
        // Level 8 gives two rewards, so the third reward cell stays hidden.
        Assert.Equal(new[] { "Gold x2000", "Experience Ticket x3" }, popup.NowRewards.Take(2).Select(c => c.NameLabel.text));
        Assert.Equal("item_gold", popup.NowRewards[0].ItemInfo.IconSprite.spriteName);
        Assert.False(popup.NowRewards[2].gameObject.activeSelf);
        // Level 11 has no rewards: only levels 9 and 10 show.
        Assert.Equal(new[] { true, true, false }, popup.NextLevels.Select(c => c.gameObject.activeSelf));
        Assert.Equal("Lv 10", popup.NextLevels[1].LevelLabel.text);
        Assert.Equal(new[] { "bag_creature", "item_gold", "item_garnet" }, popup.NextLevels[1].Rewards.Select(r => r.IconSprite.spriteName));

        List<string> steps = new List<string>();
        // Each of 40 frames is turned into a phase name, so the assertion below checks the order
        // of phases and not their length in frames.
        for (int i = 0; i < 40; i++)
        {
            string log = Log(() => Player.Frame());
            float y = popup.MoveTrans.localPosition.y;
            // The checks run in priority order. A frame that logs the success sound counts as
            // "sound". A frame where the panel is back at y 0 and the next-reward widget is fully
            // shown counts as "done". Otherwise the frame is "slide" while y is above -250, "fade"
            // while the alpha is still above 0, and "wait" before anything moves.
            string step = log.Contains("[Sound] effect Sound_Effect_SuccessFail/success") ? "sound"
                : y == 0f && popup.NextRewardAlphaWidget.alpha == 1f ? "done" : y > -250f ? "slide" : popup.AlphaWidget.alpha > 0f ? "fade" : "wait";
            step += PopupInstance<Popup_Prevent>.IsActive ? "+prevent" : "";
            // Only changes are recorded, so a phase that lasts many frames appears once.
            if (steps.Count == 0 || steps[steps.Count - 1] != step)
                steps.Add(step);
        }
        // Popup_Prevent stays up through every phase until "done", so input is blocked for the
        // whole intro.
        Assert.Equal(new[] { "wait+prevent", "sound+prevent", "fade+prevent", "slide+prevent", "done" }, steps);
        Assert.Equal(1f, popup.AlphaWidget.alpha);
        Assert.True(PopupInstance<Popup_UserLevelUp>.IsActive);

        // With StageRepeatData set, the popup closes on its own some time between 0.5 and 1.5
        // seconds after it opens. The finally block clears this shared singleton field so that
        // other tests start without a repeat.
        PlayGameManager.Instance.StageRepeatData = new StageRepeat();
        try
        {
            PopupInstance<Popup_UserLevelUp>.Show();
            Player.Wait(0.5f);
            Assert.True(PopupInstance<Popup_UserLevelUp>.IsActive);
            Player.Wait(1f);
            Assert.False(PopupInstance<Popup_UserLevelUp>.IsActive);
        }
        finally { PlayGameManager.Instance.StageRepeatData = null; }
    }

    [Fact]
    public void RewardPopupFillsThePlayerScrollsToTheLevelMarksRowsAndEachTabFiltersItsLevels()
    {
        User player = LoggedIn(1, 5);
        player.NickName = "Hero";
        // Experience 30 of 120 needed gives a fill of 30 / 120 = 0.25 on the bar.
        player.Exp.Value = 30;
        player.NeedExp = 120;
        player.MascotCreature = new Creature(3);
        Popup_UserLevelUpReward popup = PopupInstance<Popup_UserLevelUpReward>.Show();
        Player.Frame();
        Assert.Same(player.MascotCreature, popup.MascotCell.UserObj);
        Assert.Equal("icon_type_none", popup.MascotCell.IconSprite.spriteName);
        Assert.Equal("Hero", popup.UserNameLabel.text);
        Assert.Equal("Lv 5", popup.UserLevelLabel.text);
        Assert.Equal(0.25f, popup.ExpSprite.fillAmount);

        Transform scroll = popup.Scroll.transform;
        // The list holds every child, so the five background names asserted below mean the scroll
        // keeps five cell objects and reuses them as rows.
        List<Cell_UserLevelUpReward> cells = Enumerable.Range(0, scroll.childCount).Select(i => scroll.GetChild(i).GetComponent<Cell_UserLevelUpReward>()).ToList();
        // A row whose reward background is inactive is the header and prints "head". Any other row
        // prints its level, with Substring(3) dropping the "Lv " prefix, so "Lv 5" becomes "5".
        System.Func<string> rows = () => string.Join("|", cells.Where(c => c.gameObject.activeSelf)
            .Select(c => c.RewardBgObj.gameObject.activeSelf ? c.TargetLevelLabel.text.Substring(3) : "head"));
        // Lookup is by exact label text, so it finds whichever reused cell currently shows that
        // level.
        System.Func<string, Cell_UserLevelUpReward> row = level => cells.Find(c => c.TargetLevelLabel.text == level);
        // ALL starts at the player's level: the header and levels 2 to 4 are above.
        Assert.Equal("5|6|7|8|9", rows());
        Assert.Equal(new[] { "bg_03", "bg_01", "bg_02", "bg_01", "bg_01" }, cells.Select(c => c.RewardBgObj.spriteName));
        Cell_UserLevelUpReward best = row("Lv 7"), mine = row("Lv 5");
        // The Lv 7 row is highlighted with a gold colour, an outline and a special effect sprite,
        // while the player's own row stays plain.
        Assert.Equal(new Color(1f, 0.8156863f, 0f), best.TargetLevelLabel.color);
        Assert.Equal(UILabel.Effect.Outline, best.TargetLevelLabel.effectStyle);
        Assert.True(best.SpecialEffectSprites[1].gameObject.activeSelf);
        Assert.Equal(UILabel.Effect.None, mine.TargetLevelLabel.effectStyle);
        Assert.False(mine.SpecialEffectSprites[0].gameObject.activeSelf);
        // Scrolling refills the reused cells, so the Lv 4 row can only be looked up after the
        // scroll.
        popup.Scroll.gameObject.SendMessage("OnScroll", 1f);
        Cell_UserLevelUpReward four = row("Lv 4");
        Assert.Equal(new[] { "Bag Extension", "Golden Slime" }, four.RewardLabels.Take(2).Select(l => l.text));
        Assert.Equal("bag_equip", four.Rewards[0].IconSprite.spriteName);
        // Level 4 has two rewards, so both the third icon and the third label are hidden.
        Assert.False(four.Rewards[2].gameObject.activeSelf || four.RewardLabels[2].gameObject.activeSelf);

        // SelectBtn opens the list of ten sort entries, named Sort0 (All) to Sort9.
        Click("Popup_UserLevelUpReward/SortTab/SelectBtn");
        Transform list = Player.Find("Popup_UserLevelUpReward/SortTab/ListObj").transform;
        Assert.Equal(new[] { "All", "Garnets", "EXP tickets", "Bag space", "Summon tickets", "EXP creatures", "Stamina", "Resources", "Evolution stones", "Giant stones" },
            Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).GetComponent<UILabel>().text));
        List<string> tabs = new List<string>();
        // Each click on an entry closes the list, so SelectBtn is clicked again before the next
        // entry. Sort0 comes last so the popup ends back on All.
        foreach (int i in new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 0 })
        {
            Click("Popup_UserLevelUpReward/SortTab/ListObj/Sort" + i);
            tabs.Add(rows());
            Click("Popup_UserLevelUpReward/SortTab/SelectBtn");
        }
        // A filtered tab shows the header row and then only the levels that give that kind of
        // reward. All goes back to the view starting at the player's level, with no header.
        Assert.Equal(new[] { "head|2|5|9|10", "head|3|8", "head|4|10", "head|5|7", "head|4", "head|3|6|9", "head|2|3|5|8", "head|6", "head|7", "5|6|7|8|9" }, tabs);
        Click("Popup_UserLevelUpReward/SortTab/ListObj/Sort1");
        // The header's description names the highest level that the list covers.
        Assert.Equal("Rewards for every level up to Lv 10.", cells[0].DescriptionLabel.text);
        Click("Popup_UserLevelUpReward/CloseBtn");
        Assert.False(PopupInstance<Popup_UserLevelUpReward>.IsActive);
    }
}
