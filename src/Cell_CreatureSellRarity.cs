using UnityEngine;

/// <summary>
/// A rarity toggle of the sell popups: its star and number, and a check while it is selected.
/// </summary>
public class Cell_CreatureSellRarity : Common_Init
{
    public UIButton Button;
    [SerializeField]
    UISprite StarSprite;
    [SerializeField]
    UILabel RarityLabel;
    [SerializeField]
    UISprite CheckSprite;

    bool _IsSelect;
    int _Rarity;

    public bool IsSelect
    {
        get { return _IsSelect; }
        set
        {
            _IsSelect = value;
            CheckSprite.spriteName = value ? "btn_check_on" : "btn_check_off";
        }
    }

    public int Rarity
    {
        get { return _Rarity; }
        set
        {
            _Rarity = value;
            RarityLabel.text = value.ToString();
            SingleInstance<GameManager>.Instance.ChangeStar(StarSprite, value);
        }
    }
}
