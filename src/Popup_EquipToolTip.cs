/*
 * A tooltip popup that lists an equip's name and options. It grows its background to fit the shown
 * lines, then places itself beside the point it is given and keeps itself within the screen. Its
 * position depends on the background size, so the equip must be set before the position.
 */
using UnityEngine;

public class Popup_EquipToolTip : PopupInstance<Popup_EquipToolTip>
{
	enum ENUM_TOOLTIP_TYPE
	{
		ONE,
		TWO,
	}

	public UIGrid TargetGrid;													// 장비 옵션 그리드
	public UILabel TargetEquipNameLabel;										// 장비 이름 레이블
	public UILabel[] OptionNameLabels;											// 옵션 이름 레이블
	public UILabel[] OptionValueLabels;											// 옵션 밸류 레이블

	UISprite BgSprite;															// 배경 스프라이트

	//----------------------------------------------------------------------------------
	static Popup_EquipToolTip()
	{
		_IsPreventTouch = false;
		_IsBg = false;
		_IsBgExit = false;
		
		_PopupName = "Prefabs/UI/Popup/Popup_EquipToolTip";
	}
	//----------------------------------------------------------------------------------
	ENUM_TOOLTIP_TYPE _ToolTipType = ENUM_TOOLTIP_TYPE.ONE;						// 툴팁 타입
	Equip _TargetEquip;
	//----------------------------------------------------------------------------------
	public override Vector3 PopupPos
	{
		set
		{
			var pos = value;

			// If the box would reach the right half-screen edge, it goes left of the point;
			// otherwise it goes right. With a 1280 wide screen (edge 640) and a width of 200, x
			// 500 gives 710, so x becomes 290; x 100 stays right at 210.
			if (pos.x + BgSprite.width + 10 >= SingleInstance<PopupManager>.Instance.ScreenSize.x / 2)
				pos.x = pos.x - BgSprite.width - 10;

			else
				pos.x = pos.x + BgSprite.width / 2 + 10;

			// The y value is pos.y plus the height, clamped between -H/2 + height + 10 and H/2 -
			// 10. On a 720 high screen the top stays at or below 350.
			pos.y = Mathf.Max(
				-SingleInstance<PopupManager>.Instance.ScreenSize.y / 2 + BgSprite.height + 10,
				Mathf.Min(SingleInstance<PopupManager>.Instance.ScreenSize.y / 2 - 10, pos.y + BgSprite.height));
			
			base.PopupPos = pos;
		}
	}
	//----------------------------------------------------------------------------------
	protected override void onInit()
	{
		base.onInit();

		// PopupPos and TargetEquip both use this sprite, so neither works before onInit.
		BgSprite = GetComponent<UISprite>();
	}

	//----------------------------------------------------------------------------------
	public Equip TargetEquip
	{
		get { return _TargetEquip; }
		set
		{
			_TargetEquip = value;

			int Height = 48;
			if (TargetEquip != null)
			{
				TargetEquipNameLabel.text = TargetEquip.ItemName;
				Height += TargetEquipNameLabel.height;
				int Index = 0;
				// Without a main option, label 0 stays hidden and options start at label 1. With
				// two options and four labels, labels 1 and 2 show options 0 and 1, and labels 0
				// and 3 hide.
				if (TargetEquip.IsMainOption == true)
					Index = 0;

				else
					Index = 1;

				for (int i = 0; i < OptionNameLabels.Length; ++i)
				{
					int OptionIndex = i - Index;
					if (OptionIndex >= 0 && TargetEquip.OptionList.Count > OptionIndex && i >= Index)
					{
						OptionNameLabels[i].text = TargetEquip.OptionList[OptionIndex].OptionName;
						OptionValueLabels[i].text = TargetEquip.OptionList[OptionIndex].OptionValueComment;

						OptionNameLabels[i].cachedGameObject.SetActive(true);
						OptionValueLabels[i].cachedGameObject.SetActive(true);

						// Height is 48 plus the name label plus 30 per shown option; two options
						// with a 30 high name give 138.
						Height += 30;
					}

					else
					{
						OptionNameLabels[i].cachedGameObject.SetActive(false);
						OptionValueLabels[i].cachedGameObject.SetActive(false);
					}
				}
			}

			// A null equip shrinks the box to 48 and leaves the labels unchanged.
			BgSprite.height = Height;
			
			TargetGrid.Reposition();
		}
	}
}
