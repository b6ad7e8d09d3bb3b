using UnityEngine;

/// <summary>
/// The bar at the top of a full-screen popup: its title, a back button and the currencies it shows.
/// PopupScript.AddGlobalNavi fills it.
/// </summary>
public class GlobalNavigation : MonoBehaviour
{
    public UILabel TitleLabel;
    public UIButton BackBtn;
    public CommonPrice[] Currencies;

    public enum ENUM_NAVI_TYPE
    {
        TEXT,
    }
}
