/*
 * Drives the equipment popups against the game server with a real logged-in player. Login sets the
 * same bag on the server account and on the client player, so the server's copy can be checked
 * after a sale. Tests click through Popup_Equip's tabs and the beginner arrows, step and hold
 * material counts, toggle equipment and material sale cells and rarities, and check tooltip
 * placement and Cell_Material's arrows. Confirm clicks the open confirm popup and waits until the
 * gold changes, which is how a finished sale is detected.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class EquipTests : DataTestBase
{
    /// <summary>
    /// Set by Login and used to read the server's copy of the bag after a sale.
    /// </summary>
    GameServer.Server server;

    /// <summary>
    /// Unlike BillingTests, Text here reads the label at a path in the scene.
    /// </summary>
    static string Text(string path) { return Player.Find(path).GetComponent<UILabel>().text; }
    static bool Shown(Component c) { return c.gameObject.activeSelf; }
    User Me { get { return MonoSingleInstance<AccountManager>.Instance.Player; } }

    // A new player logged in, whose bag (on the server too) holds these equipment and materials.
    void Login(string equips, string materials)
    {
        server = StartServer();
        MonoSingleInstance<AccountManager>.Instance.RequestLogin("equip-player", GameManager.ENUM_LOGIN_PLATFORM.GUEST, null);
        Until(() => Me != null);
        string bag = "{'equips': [" + equips + "], 'materials': [" + materials + "]}";
        // Accounts[0] is taken as the account this login just created. The server's bag is written
        // first, and the same JSON is then loaded into the client player.
        server.Accounts[0].Bag = JsonNode.Parse(bag.Replace('\'', '"')).AsObject();
        Me.setJsonData(J("{'bag': " + bag + "}"));
    }

    Cell_CreatureSellRarity[] Rarities(string popup)
    {
        // Passing true also includes inactive rarity cells, the five rarities in order.
        return Player.Find(popup + "/BgSprite").GetComponentsInChildren<Cell_CreatureSellRarity>(true);
    }

    // Confirms the open Popup_Confirm and waits for the sale's gold; gives what was logged.
    string Confirm()
    {
        int gold = Me.getResource(Item.ENUM_ITEM_BUY_TYPE.GOLD);
        // A sale that brings in no gold would never end this wait and would fail on timeout.
        return Log(() => { Click("Popup_Confirm/ConfirmBtn"); Until(() => Me.getResource(Item.ENUM_ITEM_BUY_TYPE.GOLD) != gold); });
    }

    [Fact]
    public void EquipPopupOpensOnMyEquipmentEachTabShowsItsViewAndExitClears()
    {
        Login("{'tag':1,'no':2001},{'tag':2,'no':2002}", "{'no':3001,'count':5}");
        Popup_Equip popup = PopupInstance<Popup_Equip>.Show();
        Func<bool[]> views = () => new[] { Shown(popup.MyEquipObj), Shown(popup.EquipMakeObj), Shown(popup.MaterialListView) };
        Func<bool[]> marks = () => popup.m_EquipNewIcon.Select(i => i.NewMark.activeSelf).ToArray();
        Assert.Equal(new[] { true, false, false }, views());
        // The selected tab's button is disabled.
        Assert.False(popup.MyEquipTab.isEnabled);
        Assert.Equal("Iron Armor", Text("Popup_Equip/MyEquipObj/EquipScroll/Cell_EquipSell0/EquipNameLabel"));
        Assert.Equal("1,000", Text("Popup_Equip/GlobalNavigation/Currencies0/PriceLabel"));
        Assert.Equal("Flame Sword", Text("Popup_Equip/MyEquipObj/EquipScroll/Cell_EquipSell1/EquipNameLabel"));
        Assert.Null(Player.Find("Popup_Equip/MyEquipObj/EquipScroll/Cell_EquipSell2"));
        // All three make tabs start marked as new.
        Assert.Equal(new[] { true, true, true }, marks());
        Click("Popup_Equip/MyEquipObj/SellButton");
        Assert.True(PopupInstance<Popup_EquipSell>.IsActive);
        PopupInstance<Popup_EquipSell>.Hide();

        Click("Popup_Equip/EquipAccMakeTab");
        Assert.Equal(new[] { false, true, false }, views());
        Assert.Equal("Ruby Ring", Text("Popup_Equip/EquipMakeObj/MakeGrid/Cell_EquipMakeItem0"));
        Assert.Equal(Equip.ENUM_EQUIP_TYPE.ACC, popup.m_EquipNewIcon[2].SelectType);
        Click("Popup_Equip/EquipWeaponMakeTab");
        // The weapon tab is selected and the accessory tab seen: only the armour tab is still new.
        Assert.Equal(new[] { false, true, false }, marks());
        Assert.Equal("Flame Sword", Text("Popup_Equip/EquipMakeObj/MakeGrid/Cell_EquipMakeItem0"));
        Click("Popup_Equip/EquipMakeMaterialTab");
        Assert.Equal(new[] { false, false, true }, views());
        Assert.Equal("Iron Ore", Text("Popup_Equip/MaterialListView/ultimateScroll/Cell_PopupEquipMaterialInfo0/nameLabel"));

        // The next Show opens on the armour make tab instead of My Equip.
        popup.FirstSelectTab = popup.EquipArmMakeTab;
        PopupInstance<Popup_Equip>.Show();
        Assert.Equal(new[] { false, true, false }, views());
        Assert.Equal("Iron Armor", Text("Popup_Equip/EquipMakeObj/MakeGrid/Cell_EquipMakeItem0"));
        // A refresh (updatePopup) goes to the shown tab.
        Assert.Equal("MAKE_ARM_EQUIP", typeof(Popup_Equip).GetField("TabType", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(popup).ToString());

        Click("Popup_Equip/GlobalNavigation/BackBtn");
        Assert.False(PopupInstance<Popup_Equip>.IsActive);
        // Leaving with Back clears FirstSelectTab and hides every equipment sale cell.
        Assert.Null(popup.FirstSelectTab);
        Assert.All(popup.MyEquipObj.gameObject.GetComponentsInChildren<Cell_EquipSell>(true), c => Assert.False(Shown(c)));
    }

    [Fact]
    public void Tutorial5OpensArmourMakingAndKeepsTheBeginnerQuestArrowBack()
    {
        Login("", "");
        // Beginner quest 1 together with tutorial 5 makes the popup open on armour making, run
        // that tutorial step and block content 11.
        PlayerPrefs.SetInt("QuestBeginerNo", 1);
        PlayerPrefs.SetInt("TutorialNo", 5);
        Popup_Equip popup = PopupInstance<Popup_Equip>.Show();
        Assert.True(Shown(popup.EquipMakeObj));
        Assert.False(popup.EquipArmMakeTab.isEnabled);
        Assert.Contains("[Tutorial] 5 Doing", Log(() => Player.Wait(0.5f)));
        Assert.Null(Player.Find("QuestBeginerArrow"));
        Assert.False(SingleInstance<TutorialManager>.Instance.IsAbleContent(11, false));

        Click("Popup_Equip/GlobalNavigation/BackBtn");
        // With no tutorial running, the quest arrow is placed on the armour make tab half a second
        // after opening.
        PlayerPrefs.SetInt("TutorialNo", 0);
        PopupInstance<Popup_Equip>.Show();
        Assert.True(Shown(popup.MyEquipObj));
        Player.Wait(0.5f);
        Assert.NotNull(Player.Find("Popup_Equip/EquipArmMakeTab/QuestBeginerArrow"));
        // At quest 2 the arrow moves to the material sell-all button, and content 11 becomes
        // available.
        PlayerPrefs.SetInt("QuestBeginerNo", 2);
        Click("Popup_Equip/EquipMakeMaterialTab");
        Assert.NotNull(Player.Find("Popup_Equip/MaterialListView/allSellButton/QuestBeginerArrow"));
        Assert.True(SingleInstance<TutorialManager>.Instance.IsAbleContent(11, false));
    }

    [Fact]
    public void MaterialCountsStepHoldSurviveScrollingAndSellThroughTheConfirm()
    {
        Login("", "{'no':3001,'count':25},{'no':3002,'count':3}");
        Popup_Equip popup = PopupInstance<Popup_Equip>.Show();
        popup.MaterialListView.ultimateScroll.ViewHeight = 120f;    // one row in view, so it scrolls
        Click("Popup_Equip/EquipMakeMaterialTab");
        string row = "Popup_Equip/MaterialListView/ultimateScroll/Cell_PopupEquipMaterialInfo0/";
        Func<string, string> tap = button => { Click(row + button); return Text(row + "sellCountLabel"); };
        // Starting at 0 with 25 owned: +1 gives 1, three +10 steps give 11, 21 and then clamp at
        // 25, and the −1 and −10 steps give 24, 14, 4 and then clamp at 0.
        Assert.Equal(new[] { "1", "11", "21", "25", "24", "14", "4", "0" },
            new[] { "rightAddBtn", "rightAddBtn10", "rightAddBtn10", "rightAddBtn10", "leftAddBtn", "leftAddBtn10", "leftAddBtn10", "leftAddBtn10" }.Select(tap));
        // A held +10 button has reached 10 after 0.65 s, and by its release at 1.05 s one repeat
        // has made it 20. Twenty at 50 gold each gives 1,000.
        Player.Find(row + "rightAddBtn10").SendMessage("OnPress", true);
        Player.Wait(0.65f);
        Assert.Equal("10", Text(row + "sellCountLabel"));
        Player.Wait(0.4f);
        Player.Find(row + "rightAddBtn10").SendMessage("OnPress", false);
        Player.Wait(1f);
        Assert.Equal("20", Text(row + "sellCountLabel"));
        Assert.Equal("1,000", Text(row + "goldPrice/PriceLabel"));

        // Scrolling reuses row 0 for the next material, which starts with nothing selected, so
        // selling from it is refused.
        Player.Find("Popup_Equip/MaterialListView/ultimateScroll").SendMessage("OnScroll", -1f);
        Assert.Equal("Magic Dust", Text(row + "nameLabel"));
        Assert.Equal("[EEC944]Owned : [-]3", Text(row + "totalCountLabel"));
        Assert.Equal("0", Text(row + "sellCountLabel"));
        Click(row + "sellButton");
        Assert.Equal("Choose how many to sell first.", Message);
        PopupInstance<Popup_Message>.Hide();
        Player.Find("Popup_Equip/MaterialListView/ultimateScroll").SendMessage("OnScroll", 1f);
        popup.MaterialListView.onUpdateView(false);
        // Iron Ore's chosen 20 is kept with its data and comes back when the row shows it again.
        Assert.Equal("20", Text(row + "sellCountLabel"));

        tap("leftAddBtn10");
        Click(row + "sellButton");
        Assert.Equal("Sell Iron Ore x10?", Text("Popup_Confirm/MessageLabel"));
        Assert.Contains("[Sound] effect Sound_Common/effect_pay_money", Confirm());
        // Ten ore at 50 gold each adds 500 to the starting 1,000, and both client and server keep
        // 15 ore.
        Assert.Equal(1500, Me.getResource(Item.ENUM_ITEM_BUY_TYPE.GOLD));
        Assert.Equal("1,500", Text("Popup_Equip/GlobalNavigation/Currencies0/PriceLabel"));
        Assert.Equal(15, Me.Bag.MaterialList[0].ItemAmount);
        Assert.Equal(15, (int)server.Accounts[0].Bag["materials"][0]["count"]);
        // The popup shows the bag again, without the counts chosen.
        Assert.Equal("[EEC944]Owned : [-]15", Text(row + "totalCountLabel"));
        Assert.Equal("0", Text(row + "sellCountLabel"));
        Click("Popup_Equip/MaterialListView/allSellButton");
        Assert.True(PopupInstance<Popup_EquipMaterialSell>.IsActive);
    }

    [Fact]
    public void EquipSellTogglesCellsAndRaritiesOnceWarnsFromRarity4AndSellsTheTags()
    {
        Login("{'tag':1,'no':2001},{'tag':2,'no':2002},{'tag':3,'no':2002},{'tag':4,'no':2003}", "");
        PopupInstance<Popup_EquipSell>.Show();
        Player.Frame();
        string cells = "Popup_EquipSell/CreatureScroll/Cell_EquipSell";
        Func<string> total = () => Text("Popup_EquipSell/Price/PriceLabel");
        Cell_CreatureSellRarity[] rarity = Rarities("Popup_EquipSell");    // rarities 1 to 5

        // Cell 0 alone costs 100. The first rarity toggle also selects cell 1 for 200 in total,
        // and toggling it again clears every selection.
        Click(cells + "0/button");
        Assert.Equal("100", total());
        rarity[0].Button.SendMessage("OnClick");
        Assert.Equal("200", total());
        Assert.Equal("btn_check_on", Player.Find(cells + "1/CheckBoxSprite").GetComponent<UISprite>().spriteName);
        rarity[0].Button.SendMessage("OnClick");
        Assert.Equal("0", total());
        Click(cells + "2/button");
        Click(cells + "2/button");
        Assert.Equal("0", total());

        Click(cells + "2/button");
        // Selecting rarity 4 makes the total 700, and the sale is then warned about before the
        // confirm popup opens.
        rarity[3].Button.SendMessage("OnClick");
        Assert.Equal("700", total());
        Click("Popup_EquipSell/SellBtn");
        Assert.Equal("Equipment of rarity 4 or higher is selected. Sell it anyway?", Message);
        Click("Popup_Message/OkBtn");
        Assert.Equal("700", Text("Popup_Confirm/Price/PriceLabel"));
        Confirm();
        Assert.Equal(1700, Me.getResource(Item.ENUM_ITEM_BUY_TYPE.GOLD));
        // The server keeps tags 2 and 3, so tags 1 and 4 were the two sold for 700 gold.
        Assert.Equal(new[] { 2, 3 }, server.Accounts[0].Bag["equips"].AsArray().Select(e => (int)e["tag"]));
        Assert.Equal("Iron Armor", Text(cells + "1/EquipNameLabel"));
        Assert.Null(Player.Find(cells + "2"));
        Assert.Equal("btn_check_off", Player.Find(cells + "0/CheckBoxSprite").GetComponent<UISprite>().spriteName);
        Assert.Equal("0", total());
        // After the sale the list is rebuilt, and the checkmarks, total and rarity selection are
        // all reset.
        Assert.False(rarity[3].IsSelect);

        Click(cells + "0/button");
        // A sale with nothing at rarity 4 or above goes straight to the confirm popup.
        Click("Popup_EquipSell/SellBtn");
        Assert.False(PopupInstance<Popup_Message>.IsActive);
        Assert.True(PopupInstance<Popup_Confirm>.IsActive);
    }

    [Fact]
    public void MaterialSellListsLowestRarityFirstAndSellsTheChosenAmounts()
    {
        Login("", "{'no':3002,'count':3},{'no':3001,'count':5}");
        PopupInstance<Popup_EquipMaterialSell>.Show();
        Player.Frame();
        string cells = "Popup_EquipMaterialSell/CreatureScroll/Cell_EquipMaterialSell";
        // Iron Ore comes first although it was listed second in the bag.
        Assert.Equal("Iron Ore", Text(cells + "0/NameLabel"));
        Assert.Equal("x5", Text(cells + "0/ItemInfo/AmountLabel"));
        Cell_CreatureSellRarity[] rarity = Rarities("Popup_EquipMaterialSell");

        Click(cells + "1/button");
        // Three Magic Dust cost 360. Toggling rarities 1 and 2 adds the five Iron Ore at 50 each,
        // giving 610.
        Assert.Equal("360", Text("Popup_EquipMaterialSell/Price/PriceLabel"));
        rarity[0].Button.SendMessage("OnClick");
        rarity[1].Button.SendMessage("OnClick");
        Assert.Equal("610", Text("Popup_EquipMaterialSell/Price/PriceLabel"));
        Click("Popup_EquipMaterialSell/SellBtn");
        Confirm();
        Assert.Equal(1610, Me.getResource(Item.ENUM_ITEM_BUY_TYPE.GOLD));
        Assert.Empty(server.Accounts[0].Bag["materials"].AsArray());
        Assert.Null(Player.Find(cells + "0"));
    }

    [Fact]
    public void HoveringAnEquipmentShowsItsOptionsBesideItAndLeavingHidesIt()
    {
        Login("{'tag':1,'no':2001,'main_option':1,'options':[['Attack','+10'],['Speed','+5']]},{'tag':2,'no':2002,'options':[['Defense','+7']]}", "");
        // A UICamera has to exist before a cell can show a tooltip.
        GameObject camera = new GameObject("UICamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        PopupInstance<Popup_EquipSell>.Show();
        GameObject cell = Player.Find("Popup_EquipSell/CreatureScroll/Cell_EquipSell1");    // at (-300, 30)
        cell.SendMessage("OnTooltip", true);
        Popup_EquipToolTip tip = Player.Find("Popup_EquipToolTip").GetComponent<Popup_EquipToolTip>();
        Assert.True(UICamera.IsShowTooltip);
        Assert.Equal("Flame Sword", tip.TargetEquipNameLabel.text);
        Assert.Equal(new[] { "Attack", "Speed" }, tip.OptionNameLabels.Where(Shown).Select(l => l.text));
        Assert.Equal("+5", tip.OptionValueLabels[1].text);
        // With a main option and two options, the tip is 138 high. It sits 160 + 10 to the right
        // of the cell and 138 above it.
        Assert.Equal(48 + 30 + 2 * 30, tip.GetComponent<UISprite>().height);
        Assert.Equal(new Vector3(-300 + 160 + 10, 30 + 138, 0), tip.transform.localPosition);

        // Without a main option the rows start at the second; right of x 640 - 330 the tip goes left.
        Player.Find("Popup_EquipSell/CreatureScroll").transform.localPosition = new Vector3(400, -400, 0);
        Player.Find("Popup_EquipSell/CreatureScroll/Cell_EquipSell0").SendMessage("OnTooltip", true);
        Assert.Equal(new[] { false, true, false, false }, tip.OptionNameLabels.Select(Shown));
        Assert.Equal(108, tip.GetComponent<UISprite>().height);
        Assert.Equal(new Vector3(400 - 320 - 10, -360 + 108 + 10, 0), tip.transform.localPosition);

        cell.SendMessage("OnTooltip", false);
        // Leaving hides the tooltip and clears UICamera's tooltip flag.
        Assert.False(PopupInstance<Popup_EquipToolTip>.IsActive);
        Assert.False(UICamera.IsShowTooltip);
    }

    [Fact]
    public void MaterialArrowsWrapAtTheEndsClampOtherwiseAndRepeatWhileHeld()
    {
        Cell_Material cell = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/Popup/Popup_EquipMaterialSell/Cell_Material"))).GetComponent<Cell_Material>();
        Item ore = Game.makeItem(3001);
        ore.ItemAmount = 25;
        MaterialListCtrl.Item_Material data = new MaterialListCtrl.Item_Material { item = ore };
        cell.SetCell(data);
        Player.Frame();
        Func<Cell_Material.E_ARROWDIR, int> tap = dir =>
        {
            cell.btnSellAdd[(int)dir].SendMessage("OnPress", true);
            cell.btnSellAdd[(int)dir].SendMessage("OnPress", false);
            return data.SelectedCnt;
        };
        // Starting at 0 with 25 owned: a step past an end clamps, but a step taken while already
        // at an end wraps. From 0, −1 gives 25, and from 25, +1 or +10 gives 0.
        Assert.Equal(new[] { 25, 15, 14, 4, 0, 25, 0, 10, 20, 25, 0, 1 }, new[] { "LEFT", "DLEFT", "LEFT", "DLEFT", "DLEFT", "LEFT", "RIGHT", "DRIGHT", "DRIGHT", "DRIGHT", "DRIGHT", "RIGHT" }
            .Select(d => tap((Cell_Material.E_ARROWDIR)Enum.Parse(typeof(Cell_Material.E_ARROWDIR), d))));
        Assert.Equal("Owned :", cell.L_haveCntStr.text);

        // The press adds 10 (1 to 11), and the 0.25 s hold adds one repeat to reach 21. Nothing
        // more is added after release, and 21 at 50 each gives 1,050.
        cell.btnSellAdd[(int)Cell_Material.E_ARROWDIR.DRIGHT].SendMessage("OnPress", true);
        Player.Wait(0.25f);
        cell.btnSellAdd[(int)Cell_Material.E_ARROWDIR.DRIGHT].SendMessage("OnPress", false);
        Player.Wait(1f);
        Assert.Equal(21, data.SelectedCnt);
        Assert.Equal("21", cell.L_MaterialSelectNum.text);
        Assert.Equal("1,050", cell.MaterialPrice.PriceLabel.text);
        Assert.Equal(1050, cell.GetAllPrice());

        // IsSelledItemAll is false while items remain, and calling it also resets the selection,
        // so the price reads 0 afterwards.
        Assert.False(cell.IsSelledItemAll());
        Assert.Equal(0, cell.GetAllPrice());
        ore.ItemAmount = 0;
        Assert.True(cell.IsSelledItemAll());
    }
}
