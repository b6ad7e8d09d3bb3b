using UnityEngine;

/// <summary>
/// A popup's helper for the parts it shares with other popups: the global navigation at the top.
/// </summary>
public class PopupScript
{
    MonoBehaviour Owner;
    GlobalNavigation Navi;
    Item.ENUM_ITEM_BUY_TYPE[] ShowTypes;

    public PopupScript(MonoBehaviour owner)
    {
        Owner = owner;
    }

    /// <summary>
    /// Shows the navigation bar with the title and the player's amounts of the given currencies; with IsBackButton its back
    /// button closes the popup.
    /// </summary>
    public void AddGlobalNavi(string title, GlobalNavigation.ENUM_NAVI_TYPE naviType, bool IsBackButton, params Item.ENUM_ITEM_BUY_TYPE[] showTypes)
    {
        if (Navi == null)
        {
            GameObject go = (GameObject)Object.Instantiate(Resources.Load("Prefabs/UI/Common/GlobalNavigation"));
            go.transform.parent = Owner.transform;
            Navi = go.GetComponent<GlobalNavigation>();
            Navi.BackBtn.onClick.Add(new EventDelegate(Owner, "onClickExit"));
        }
        Navi.TitleLabel.text = title;
        Navi.BackBtn.gameObject.SetActive(IsBackButton);
        ShowTypes = showTypes;
        UpdateCurrencies();
    }

    /// <summary>
    /// Each currency with the player's amount of it; again whenever a reply changes the player.
    /// </summary>
    internal void UpdateCurrencies()
    {
        if (Navi == null)
            return;
        User player = MonoSingleInstance<AccountManager>.Instance.Player;
        for (int i = 0; i < Navi.Currencies.Length; ++i)
        {
            Navi.Currencies[i].gameObject.SetActive(i < ShowTypes.Length);
            if (i < ShowTypes.Length)
                Navi.Currencies[i].setPrice(player == null ? 0 : player.getResource(ShowTypes[i]), ShowTypes[i], false);
        }
    }
}
