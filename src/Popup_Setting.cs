/*
 * Drives the settings popup. onInit wires its tabs, buttons and check boxes, onStart loads the
 * toggle states from the sound, push and game managers, and UIUpdate opens the third tab and lays
 * out the account-link buttons for the current login type. Each check-box callback writes its
 * toggle straight back to its manager. Linking the account to a platform runs as a chain of
 * callbacks through sign-in, a user check request and a link request, with SavedPlatform carrying
 * the chosen platform between them. Language change, account switch, logout and account deletion
 * all end in Scene.LogOut.
 */
using UnityEngine;
using System;
using CommonNew;
using SimpleJSON;
using System.Collections.Generic;

/// <summary>
/// The lifecycle hooks overridden below (onInit, onStart, UIUpdate, FinishMoveOn) are declared by
/// the base popup class; each override calls its base first.
/// </summary>
public class Popup_Setting : Popup_UpDownAnimation<Popup_Setting>
{
	/// <summary>
	/// SettingObjs[i] is the page shown when the tab at index i is selected, so this array must
	/// line up index for index with SettingTabs.
	/// </summary>
	public GameObject[] SettingObjs;
	public UIButton[] SettingTabs;
	TabList Tabs;

	public BtnCheck BgSoundCheckBtn;
	public BtnCheck EffectSoundCheckBtn;
	public BtnCheck VibrateCheckBtn;
	public BtnCheck GiantEffectBtn;
	public BtnCheck VoiceCheckBtn;
	public UIGrid CheckBtnGrid;
	public UILabel VoiceBtnLabel;

	/// <summary>
	/// LangBtns is matched by index with LangList: button i saves LangList[i], so reordering one
	/// without the other stores the wrong language code.
	/// </summary>
	public UIButton[] LangBtns;
	public UISprite LangFocusSprite;
	TabList LangTabList;

	public BtnCheck PushNightCheckBtn;
	public BtnCheck PushCheckBtn;

	public UIButton communityBtn; // 커뮤니티.
	public UIButton faqBtn; // FAQ.
	public UIButton AccessTermBtn;
	public UIButton ServiceCenterBtn;
	public UIButton CashValueBtn;
	public UIButton LogOutBtn;
	public UIButton DropBtn;

	public UILabel VersionInfoLabel;
    public UILabel UniqueCodeLabel;
	public UIButton UniqueCodeCopyBtn;
	public UIButton OsBtn;
	public UILabel OsLinkLabel;
	public UIButton fbBtn;
	public UILabel fbLinkLabel;

	List<string> LangList;

	/// <summary>
	/// Sets the PopupInstance flags and prefab path for this popup once per type, the first time
	/// Popup_Setting is used.
	/// </summary>
	static Popup_Setting()
	{
		PopupInstance<Popup_Setting>._IsBg = false;
		PopupInstance<Popup_Setting>._IsBgExit = false;
		PopupInstance<Popup_Setting>._IsPreventTouch = true;
		PopupInstance<Popup_Setting>._PopupName = "Prefabs/UI/Popup/Popup_Setting";
	}

	protected override void onInit()
	{
		base.onInit();

		Tabs = new TabList();
		LangTabList = new TabList();

		LangFocusSprite.cachedGameObject.SetActive(true);
		// The colour is encoded as NGUI's hex colour tag, so (1, 192/255, 0) becomes "[FFC000]"
		// and the closing "[-]" limits it to the version number.
		VersionInfoLabel.text = CommonNew.StrBuilder.AppendFormat("Ver.[{0}]{1}[-]", NGUIText.EncodeColor24(new Color(1.0f, 192.0f/255.0f, 0.0f)), SingleInstance<GameManager>.Instance.GameViewVersion).ToString();

		LangList = new List<string>();
		LangList.Add ("kr");
		LangList.Add ("en");
		LangList.Add ("jp");
		LangList.Add ("cn");
		LangList.Add ("tw");
		LangList.Add ("ph");

		// Each EventDelegate is bound by method name, and parameters[0] is the handler's button
		// argument, so onClickTab receives the tab that was clicked; AddTab in the same order
		// keeps tab indices equal to array indices.
		for(int i = 0; i < SettingTabs.Length; ++i)
		{
			EventDelegate ed = new EventDelegate();
			ed.Set(this, "onClickTab");
			ed.parameters[0].value = SettingTabs[i];
			SettingTabs[i].onClick.Add( ed );

			Tabs.AddTab(SettingTabs[i]);
		}

		// Every language button starts hidden, and the fixed indices below choose which ones show;
		// each is still registered with LangTabList in array order so setLang can map a click back
		// to an index.
		for(int i = 0; i < LangBtns.Length; ++i)
		{
			LangBtns[i].cachedGameObject.SetActive(false);
			EventDelegate ed = new EventDelegate();
			ed.Set(this, "onClickLang");
			ed.parameters[0].value = LangBtns[i];
			LangBtns[i].onClick.Add( ed );
			LangTabList.AddTab(LangBtns[i]);
		}

		EventDelegate communityBtnClickEvent = new EventDelegate(this, "onClickCommunity");
		communityBtn.onClick.Add (communityBtnClickEvent);

		EventDelegate faqBtnClickEvent = new EventDelegate(this, "onClickFAQ");
		faqBtn.onClick.Add (faqBtnClickEvent);

		EventDelegate AccessTermBtnClickEvent = new EventDelegate();
		AccessTermBtnClickEvent.Set(this, "onClickAccessTerms");
		AccessTermBtn.onClick.Add(AccessTermBtnClickEvent);

		EventDelegate DropBtnClickEvent = new EventDelegate();
		DropBtnClickEvent.Set(this, "onClickUserDrop");
		DropBtn.onClick.Add(DropBtnClickEvent);

		EventDelegate LogOutBtnClickEvent = new EventDelegate();
		LogOutBtnClickEvent.Set(this, "onClickLogOut");
		LogOutBtn.onClick.Add(LogOutBtnClickEvent);

		EventDelegate ServiceCenterBtnClickEvent = new EventDelegate();
		ServiceCenterBtnClickEvent.Set(this, "onClickServiceCenter");
		ServiceCenterBtn.onClick.Add(ServiceCenterBtnClickEvent);

		EventDelegate UniqueCodeCopyBtnClickEvent = new EventDelegate();
		UniqueCodeCopyBtnClickEvent.Set(this, "onClickUniqueCodeCopy");
		UniqueCodeCopyBtn.onClick.Add(UniqueCodeCopyBtnClickEvent);

		EventDelegate CashValueBtnClickEvent = new EventDelegate();
		CashValueBtnClickEvent.Set(this, "onClickCashValue");
		CashValueBtn.onClick.Add(CashValueBtnClickEvent);

		EventDelegate OsBtnClickEvent = new EventDelegate();
		OsBtnClickEvent.Set(this, "onClickPlatform");
		// OsBtn is bound to ANDROID; onClickPlatform handles ANDROID and IOS in one branch through
		// GamePlatformInstance.
		OsBtnClickEvent.parameters[0].value = GameManager.ENUM_LOGIN_PLATFORM.ANDROID;
		OsBtn.onClick.Add(OsBtnClickEvent);

		EventDelegate fbBtnClickEvent = new EventDelegate();
		fbBtnClickEvent.Set(this, "onClickPlatform");
		fbBtnClickEvent.parameters[0].value = GameManager.ENUM_LOGIN_PLATFORM.FACEBOOK;
		fbBtn.onClick.Add(fbBtnClickEvent);

		LangFocusSprite.cachedGameObject.SetActive(false);

		// Each callback runs on a toggle and copies that button's IsEnable into its manager; the
		// starting values are set in onStart, not here.
		BgSoundCheckBtn.ClickCallback = ChangeBgSound;
		EffectSoundCheckBtn.ClickCallback = ChangeEffectSound;
		VoiceCheckBtn.ClickCallback = ChangeVoice;
		VibrateCheckBtn.ClickCallback = ChangeVibrate;
		PushCheckBtn.ClickCallback = ChangePush;
		GiantEffectBtn.ClickCallback = ChangeGiantEffect;
		PushNightCheckBtn.ClickCallback = ChangePushNight;

		UniqueCodeLabel.text = AccountManager.Instance.Player.UniqueCode;

		// This needs at least six language buttons in the inspector, or it throws here during
		// init. Only the languages whose string table ships (kr, en) are offered.
		LangBtns[0].cachedGameObject.SetActive(true);
        LangBtns[1].cachedGameObject.SetActive(true);
        LangBtns[2].cachedGameObject.SetActive(false);
        LangBtns[3].cachedGameObject.SetActive(false);
        LangBtns[4].cachedGameObject.SetActive(false);
		LangBtns[5].cachedGameObject.SetActive(false);
        
        int idx = 0;
        // Visible buttons are packed into a grid of three columns 290 apart and rows 90 apart, so
        // the first visible button goes to (-290, -133), the second to (0, -133) and the fourth to
        // (-290, -223), skipping any hidden ones.
        for ( int i = 0; i < LangBtns.Length; ++i )
        {
            if (LangBtns[i].cachedGameObject.activeSelf == true)
            {
                LangBtns[i].cachedTransform.localPosition = new Vector3( -290.0f + (290.0f * (idx % 3)), -133.0f - (90.0f * (idx / 3)), 0f );
                ++idx;
            }
        }


		VoiceBtnLabel.cachedGameObject.SetActive(false);
		// The voice label has just been deactivated, so this evaluates to 2 and the grid places
		// two check buttons per row.
		CheckBtnGrid.maxPerLine = VoiceBtnLabel.cachedGameObject.activeSelf == true ? 3 : 2;
	}

	protected override void onStart()
	{
		base.onStart();

		// Reads the stored settings on each start, so the check boxes show the managers' values
		// rather than whatever was left from an earlier opening.
		BgSoundCheckBtn.IsEnable = SingleInstance<SoundManager>.Instance.IsBgSound;
		EffectSoundCheckBtn.IsEnable = SingleInstance<SoundManager>.Instance.IsEffectSound;
		VoiceCheckBtn.IsEnable = SingleInstance<SoundManager>.Instance.IsVoice;
		VibrateCheckBtn.IsEnable = SingleInstance<SoundManager>.Instance.IsVibrate;
		PushCheckBtn.IsEnable = PushManager.Instance.IsPush;
		GiantEffectBtn.IsEnable = SingleInstance<GameManager>.Instance.IsGiantEffect;
		PushNightCheckBtn.IsEnable = PushManager.Instance.IsPushNight;
	}

	protected override void UIUpdate()
	{
		base.UIUpdate();
		popupScript.AddGlobalNavi(SingleInstance<StringManager>.Instance.getString("Setting"), GlobalNavigation.ENUM_NAVI_TYPE.TEXT, true, new Item.ENUM_ITEM_BUY_TYPE[] {Item.ENUM_ITEM_BUY_TYPE.GOLD, Item.ENUM_ITEM_BUY_TYPE.CASH, Item.ENUM_ITEM_BUY_TYPE.GARNET, Item.ENUM_ITEM_BUY_TYPE.STAMINA});

		// Opening SettingTabs[2] needs at least three tabs; PlatformUpdate runs here too, so the
		// link buttons match the login type on every UI refresh.
		onClickTab(SettingTabs[2]);
		setBackGround();
		PlatformUpdate();
	}

	protected override void FinishMoveOn()
	{
		base.FinishMoveOn();
		HideUI();
	}

	/// <summary>
	/// Chooses which link buttons show from GameManager.LoginType; it also runs after a successful
	/// link so the new state shows without reopening the popup.
	/// </summary>
	void PlatformUpdate()
	{
		Color TitleColor = new Color(56.0f / 255.0f, 34.0f / 255.0f, 12.0f / 255.0f);
		Color LinkColor = Color.white;

		// For a linked login only that platform's button stays visible, moved to x = 0 and
		// disabled, so NGUI draws its disabledSprite ("_on") as the linked mark while the label
		// shows the linked text in the dark title colour.
		switch (SingleInstance<GameManager>.Instance.LoginType)
		{
			case GameManager.ENUM_LOGIN_PLATFORM.FACEBOOK:
				fbBtn.cachedGameObject.SetActive(true);
				OsBtn.cachedGameObject.SetActive(false);

				Vector3 pos = fbBtn.cachedTransform.localPosition;
				pos.x = 0.0f;
				fbBtn.cachedTransform.localPosition = pos;

				fbBtn.BtnSprite.spriteName = "link_fb_off";
				fbBtn.disabledSprite = "link_fb_on";
				fbBtn.normalSprite = fbBtn.BtnSprite.spriteName;
				fbBtn.isEnabled = false;
				fbLinkLabel.text = SingleInstance<StringManager>.Instance.getString("SettingInfoAccountLink");
				fbLinkLabel.color = TitleColor;
				break;
			case GameManager.ENUM_LOGIN_PLATFORM.ANDROID:
                OsBtn.cachedGameObject.SetActive(true);
				fbBtn.cachedGameObject.SetActive(false);

				Vector3 pos2 = OsBtn.cachedTransform.localPosition;
				pos2.x = 0.0f;
				OsBtn.cachedTransform.localPosition = pos2;

				OsBtn.BtnSprite.spriteName = "link_andgs_off";
				OsBtn.disabledSprite = "link_andgs_on";
				OsBtn.normalSprite = OsBtn.BtnSprite.spriteName;
				OsBtn.isEnabled = false;
				OsLinkLabel.text = SingleInstance<StringManager>.Instance.getString("SettingInfoAccountLink");
				OsLinkLabel.color = TitleColor;
                break;
			case GameManager.ENUM_LOGIN_PLATFORM.IOS:
                OsBtn.cachedGameObject.SetActive(true);
				fbBtn.cachedGameObject.SetActive(false);

				Vector3 pos3 = OsBtn.cachedTransform.localPosition;
				pos3.x = 0.0f;
				OsBtn.cachedTransform.localPosition = pos3;

				OsBtn.BtnSprite.spriteName = "link_andgs_off";
				OsBtn.disabledSprite = "link_andgs_on";
				OsBtn.normalSprite = OsBtn.BtnSprite.spriteName;
				OsBtn.isEnabled = false;
				OsLinkLabel.text = SingleInstance<StringManager>.Instance.getString("SettingInfoAccountLink");
				OsLinkLabel.color = TitleColor;
                break;
			// For a guest both buttons stay visible and enabled with the unlinked text in white,
			// so either one can start onClickPlatform.
			case GameManager.ENUM_LOGIN_PLATFORM.GUEST:
                OsBtn.cachedGameObject.SetActive(true);
				fbBtn.cachedGameObject.SetActive(true);

				OsBtn.isEnabled = true;
				OsLinkLabel.text = SingleInstance<StringManager>.Instance.getString("SettingInfoAccountUnLink");
				OsLinkLabel.color = LinkColor;

				fbBtn.isEnabled = true;
				fbLinkLabel.text = SingleInstance<StringManager>.Instance.getString("SettingInfoAccountUnLink");
				fbLinkLabel.color = LinkColor;

				OsBtn.BtnSprite.spriteName = "link_andgs_off";
				OsBtn.disabledSprite = "link_andgs_on";
				OsBtn.normalSprite = OsBtn.BtnSprite.spriteName;
				break;
		}

		// Guests cannot delete their account from here: the drop button is darkened and disabled,
		// while any other login type gets the normal colours back and can click it.
		if (SingleInstance<GameManager>.Instance.LoginType == GameManager.ENUM_LOGIN_PLATFORM.GUEST)
		{
			DropBtn.BtnSprite.color = (Color.black);
			DropBtn.GetComponentInChildren<UILabel>().color = new Color(84.0f / 255.0f, 84.0f / 255.0f, 84.0f / 255.0f);
			DropBtn.isEnabled = false;
		}
		else
		{
			DropBtn.BtnSprite.color = (Color.white);
			DropBtn.GetComponentInChildren<UILabel>().color = new Color(56.0f / 255.0f, 34.0f / 255.0f, 12.0f / 255.0f);
			DropBtn.isEnabled = true;
		}
	}

	#region Event
	/// <summary>
	/// Shows only the page whose index Tabs returns for the clicked button and hides the rest; an
	/// index outside SettingObjs leaves every page hidden.
	/// </summary>
	void onClickTab(UIButton button)
	{
		int idx = Tabs.onClickEvent(button);
		for(int i = 0; i < SettingObjs.Length; ++i)
		{
			SettingObjs[i].SetActive(i == idx);
		}
	}

	/// <summary>
	/// Nothing is saved until the player confirms; then setLang stores the choice before the
	/// StringManager instance is destroyed and the scene logs out.
	/// </summary>
	void onClickLang(UIButton button)
	{
		PopupInstance<Popup_Message>.Show().setPopupConfirm(SingleInstance<StringManager>.Instance.getString("SettingLangWarningMessage"), delegate() {
			setLang(button);
			SingleInstance<StringManager>.Instance.Destroy();
			Scene.LogOut(false);
		}, null);
	}

	void setLang(UIButton button)
	{
		// Example: clicking LangBtns[1] gives idx 1, moves the focus sprite onto that button and
		// saves "en" to both the client data key "GameLanguage" and GameManager. An idx of 6 or
		// more yields null, so the sprite still moves but nothing is saved.
		int idx = LangTabList.onClickEvent(button);
		LangFocusSprite.cachedTransform.localPosition = LangBtns[idx].cachedTransform.localPosition;

		string lang = LangList.Count <= idx ? null : LangList[idx];
		
		if(string.IsNullOrEmpty(lang) == false)
		{
			ClientDataManager.Instance.setGameClientData("GameLanguage", lang);
			SingleInstance<GameManager>.Instance.GameLanguage = lang;
        }
	}

	#region Sound
	void ChangeBgSound()
	{
		SingleInstance<SoundManager>.Instance.IsBgSound = BgSoundCheckBtn.IsEnable;
	}

	void ChangeEffectSound()
	{
		SingleInstance<SoundManager>.Instance.IsEffectSound = EffectSoundCheckBtn.IsEnable;
	}

	void ChangeVibrate()
	{
		SingleInstance<SoundManager>.Instance.IsVibrate = VibrateCheckBtn.IsEnable;
	}
	#endregion

	void ChangePushNight()
	{
		PushManager.Instance.IsPushNight = PushNightCheckBtn.IsEnable;
	}

	void ChangePush()
	{
		PushManager.Instance.IsPush = PushCheckBtn.IsEnable;
	}

	void ChangeVoice()
	{
		SingleInstance<SoundManager>.Instance.IsVoice = VoiceCheckBtn.IsEnable;
	}

	void ChangeGiantEffect()
	{
		SingleInstance<GameManager>.Instance.IsGiantEffect = GiantEffectBtn.IsEnable;
	}

	void onClickCashValue()
	{
		PopupInstance<Popup_CashValue>.Show();
	}

	void onClickNoService()
	{
		//준비중.
		PopupInstance<Popup_Message>.Show().setMessage(SingleInstance<StringManager>.Instance.getString("MessageNoService"));
	}

	/// <summary>
	/// Guests get a different confirmation text from linked accounts, but both confirmations lead
	/// to the same responseLogOut.
	/// </summary>
	void onClickLogOut()
	{
		Popup_Confirm confirmPopup = SingleInstance<PopupManager>.Instance.ConfirmPopup;

		switch (SingleInstance<GameManager>.Instance.LoginType)
		{
			case GameManager.ENUM_LOGIN_PLATFORM.GUEST:
				confirmPopup.setPopupConfirm(string.Empty, Color.white, SingleInstance<StringManager>.Instance.getString("ConfirmLogOutGuest"), SingleInstance<StringManager>.Instance.getString("Confirm"), responseLogOut);
				break;
			default:
				confirmPopup.setPopupConfirm(string.Empty, Color.white, SingleInstance<StringManager>.Instance.getString("ConfirmLogOut"), SingleInstance<StringManager>.Instance.getString("Confirm"), responseLogOut);
				break;
        }
    }

    void responseLogOut()
	{
        Scene.LogOut(true);
	}

	void onClickCoupon()
	{
		PopupInstance<Popup_Coupon>.Show();
	}

#region Access Terms
	/// <summary>
	/// If terms are already stored locally, the popup opens at once with a null reply; otherwise
	/// the server is asked for terms newer than the stored update time.
	/// </summary>
	void onClickAccessTerms()
	{
		if(ClientDataManager.Instance.IsAcecessTerms() == true)
		{
			ResponseAccessTerms(null);
		}
		else
		{
			RequestAccessTerms();
		}
	}

	void RequestAccessTerms()
	{
		Dictionary<string, string> param = new Dictionary<string, string>();
		param.Add("UpdateDate", ClientDataManager.Instance.getAccessTermUpdateTime());

		NetworkManager.Instance.requestApi("gamedata/setting_access_terms.php", param, ResponseAccessTerms);
	}

	/// <summary>
	/// Handles both the local path (data is null) and the server reply; with a reply, the three
	/// values of the first access_terms row are stored before the popup opens in VIEW mode.
	/// </summary>
	void ResponseAccessTerms(SimpleJSON.JSONNode data)
	{
		if(data != null)
		{
			SimpleJSON.JSONNode accessTerms = data["access_terms"];

			if(accessTerms != null)
			{
				DBManager.Instance.setAccessTerm(accessTerms[0][0].Value, accessTerms[0][1].Value, accessTerms[0][2].Value);
			}
		}

		Popup_AccessTerms popup = PopupInstance<Popup_AccessTerms>.Show();
		popup.Type = Popup_AccessTerms.ENUM_ACCESSTERMS_TYPE.VIEW;
	}
#endregion

#region User Drop
	/// <summary>
	/// Deletion takes two separate confirmations, SettingDropMessage and then
	/// SettingDropFinalMessage, before RequestUserDrop sends anything.
	/// </summary>
	void onClickUserDrop()
	{
		PopupInstance<Popup_Confirm>.Show().setPopupConfirm(string.Empty, Color.white, SingleInstance<StringManager>.Instance.getString("SettingDropMessage"), SingleInstance<StringManager>.Instance.getString("Confirm"), delegate (){
			onClickFinalUserDrop();
		});
	}

	void onClickFinalUserDrop()
	{
		PopupInstance<Popup_Confirm>.Show().setPopupConfirm(string.Empty, Color.white, SingleInstance<StringManager>.Instance.getString("SettingDropFinalMessage"), SingleInstance<StringManager>.Instance.getString("Confirm"), delegate (){
			RequestUserDrop();
		});
	}

	void RequestUserDrop()
	{
		NetworkManager.Instance.requestApi("game_user/user_drop_immediate.php", null, ResponseUserDrop);
	}

	/// <summary>
	/// The reply is not inspected; the player is logged out whatever the server returns.
	/// </summary>
	void ResponseUserDrop(SimpleJSON.JSONNode data)
	{
        Scene.LogOut(true);
    }
#endregion

	void onClickServiceCenter()
	{
		string url = ClientDataManager.Instance.getFlexibleClientData("ServiceCenterUrl");
		string title = SingleInstance<StringManager>.Instance.getString("SettingInfoServiceCenter");
		string os = SystemInfo.operatingSystem;
		string dv = SystemInfo.deviceModel;
		string uc = AccountManager.Instance.Player.UniqueCode;
		string gv = SingleInstance<GameManager>.Instance.GameVersion;
		string query = CommonNew.StrBuilder.AppendFormat("{0}?os={1}&dv={2}&uc={3}&gv={4}", url, WWW.EscapeURL(os), WWW.EscapeURL(dv), WWW.EscapeURL(uc), WWW.EscapeURL(gv)).ToString();

		PLServiceManager.WebView.startWebView(query, null, PLWebViewPlugin.PLWebViewType.NO_TITLE_BAR);
	}

    void onClickUniqueCodeCopy()
    {
		// The message popup is shown before the copy, and the text copied is the same unique code
		// displayed in UniqueCodeLabel.
		PopupInstance<Popup_Message>.Show().setMessage(SingleInstance<StringManager>.Instance.getString("SettingCopyUniqueCode"));
		Selberix.PLUtil.copyText(AccountManager.Instance.Player.UniqueCode);
    }

	#region Platform
	/// <summary>
	/// Holds the platform chosen in onClickPlatform for every later callback in the link chain;
	/// sending user_type and the sign-out in CancelAlreadyLinkUser both read it.
	/// </summary>
	GameManager.ENUM_LOGIN_PLATFORM SavedPlatform;

	void onClickPlatform(GameManager.ENUM_LOGIN_PLATFORM Platform)
	{
		// The failure hook is registered before sign-in starts, and SavedPlatform is set before
		// any callback can fire, since RequestUserCheck may run synchronously when the player is
		// already signed in.
		PlatformManager.Instance.PlatformEvent(true, onFailLoginPlatform);
		SavedPlatform = Platform;

		switch (Platform)
		{
			case GameManager.ENUM_LOGIN_PLATFORM.FACEBOOK:
				if (PLServiceManager.Facebook.IsLoggedIn == true)
				{
					RequestUserCheck();
				}
				else
				{
					PLServiceManager.Facebook.signIn(RequestUserCheck, onFailLoginPlatform);
				}
				break;
			case GameManager.ENUM_LOGIN_PLATFORM.ANDROID:
			case GameManager.ENUM_LOGIN_PLATFORM.IOS:
				if (PLServiceManager.GamePlatformInstance.IsLoggedIn == true)
				{
					RequestUserCheck();
				}
				else
				{
					PLServiceManager.GamePlatformInstance.signIn(RequestUserCheck, onFailLoginPlatform);
				}
				break;
		}
	}

	#region Request UserLink
	//유저 체크 이미 존재하는 계정 유무확인
	void RequestUserCheck()
	{
		// Sign-in has finished, so the platform event is cleared, and Popup_Prevent blocks input
		// while the token is fetched. The Facebook user id is available at once, while the
		// game-platform token arrives in a callback that also hides the blocker.
		PlatformManager.Instance.PlatformEvent(false);
		PopupInstance<Popup_Prevent>.Show();

		switch (SavedPlatform) {
		case GameManager.ENUM_LOGIN_PLATFORM.FACEBOOK:
			{
				PopupInstance<Popup_Prevent>.Hide ();
				RequestUserCheckCallback(PLServiceManager.Facebook.UserId);
				break;
			}
		case GameManager.ENUM_LOGIN_PLATFORM.ANDROID:
		case GameManager.ENUM_LOGIN_PLATFORM.IOS:
			{
				PLServiceManager.GamePlatformInstance.LoginToken ((string Token) => {
					PopupInstance<Popup_Prevent>.Hide();
					RequestUserCheckCallback(Token);
				});	
				break;
			}
		}
	}

	void RequestUserCheckCallback(string Token)
	{
		// A null or empty token cancels the attempt and signs out; otherwise the server is asked
		// whether an account already exists for this key, with user_type set to the enum's integer
		// value.
		if (string.IsNullOrEmpty(Token) == false)
		{
			Dictionary<string, string> Params = new Dictionary<string, string>();
			Params.Add("user_key", Token);
			Params.Add("user_type", ((int)SavedPlatform).ToString());
			NetworkManager.Instance.requestApi("game_user/user_check_id.php", Params, ResponseLoginId);
		}
		else
		{
			CancelAlreadyLinkUser();
		}
	}

	void ResponseLoginId(SimpleJSON.JSONNode data)
	{
		// If an account already uses this platform key, the player is offered a switch to it;
		// otherwise they are asked whether to link the current account.
		if (data["user_info"] != null)
		{
			SimpleJSON.JSONNode InfoJson = data["user_info"];

			Popup_UserLink Popup = PopupInstance<Popup_UserLink>.Show();
			// InfoJson is captured in the lambda, so the confirm step can show the existing
			// account's details.
			Popup.setUserLink(InfoJson, () => ResponseConfirmUserLink(InfoJson), CancelAlreadyLinkUser);
		}
		else
		{
			string Message = string.Empty;
			switch(SavedPlatform)
			{
				case GameManager.ENUM_LOGIN_PLATFORM.FACEBOOK:
				case GameManager.ENUM_LOGIN_PLATFORM.ANDROID:
				case GameManager.ENUM_LOGIN_PLATFORM.IOS:
				Message = SingleInstance<StringManager>.Instance.getString("SettingOsLinkUserMessage");
				break;
			}
			// Message stays empty for any platform not listed above; confirming continues to
			// RequestUserLink and declining signs out.
			PopupInstance<Popup_Message>.Show().setPopupConfirm(Message, RequestUserLink, CancelAlreadyLinkUser);
        }
	}

	/// <summary>
	/// Fetches the token again, in the same way as RequestUserCheck, because the link request needs
	/// it as user_key.
	/// </summary>
	void RequestUserLink()
	{
		PopupInstance<Popup_Prevent>.Show();

		switch (SavedPlatform) {
			case GameManager.ENUM_LOGIN_PLATFORM.FACEBOOK:
				PopupInstance<Popup_Prevent>.Hide ();
				RequestUserLinkContinue (PLServiceManager.Facebook.UserId);
				break;
			case GameManager.ENUM_LOGIN_PLATFORM.ANDROID:
			case GameManager.ENUM_LOGIN_PLATFORM.IOS:
				PLServiceManager.GamePlatformInstance.LoginToken ((string Token) => {
					PopupInstance<Popup_Prevent>.Hide();
					RequestUserLinkContinue(Token);
				});	
				break;
			}
	}

	/// <summary>
	/// Sends the same user_key and user_type pair as the check request, now to the link endpoint;
	/// an empty token signs out instead.
	/// </summary>
	void RequestUserLinkContinue(string Token)
	{
		if (string.IsNullOrEmpty(Token) == false)
		{
			Dictionary<string, string> Params = new Dictionary<string, string>();
			Params.Add("user_key", Token);
			Params.Add("user_type", ((int)SavedPlatform).ToString());
			NetworkManager.Instance.requestApi("game_user/user_platform_link.php", Params, ResponseUserLink);
		}
		else
		{
			CancelAlreadyLinkUser();
		}
	}

	void ResponseConfirmUserLink(SimpleJSON.JSONNode data)
	{
		// Fills the format string with the existing account's first two values (the second read as
		// an int) and the current player's nickname and level, so the player can compare the two
		// accounts before switching.
		string Message = CommonNew.StrBuilder.AppendFormat(SingleInstance<StringManager>.Instance.getString("SettingLoginUserMessage2"), data[0].Value, data[1].AsInt, AccountManager.Instance.Player.NickName, AccountManager.Instance.Player.Level.Value).ToString();
		PopupInstance<Popup_Message>.Show().setPopupConfirm(Message, AlreadyLinkUser, CancelAlreadyLinkUser);
	}

	/// <summary>
	/// Switching to the existing account only sets LoginType to the saved platform and logs out;
	/// the current account is not linked.
	/// </summary>
	void AlreadyLinkUser()
	{
		SingleInstance<GameManager>.Instance.LoginType = SavedPlatform;
		Scene.LogOut(false);
	}

	/// <summary>
	/// Signs out of the platform that was tried, so a cancelled or failed link leaves no platform
	/// session behind; other platform values are ignored.
	/// </summary>
	void CancelAlreadyLinkUser()
	{
		switch (SavedPlatform)
		{
			case GameManager.ENUM_LOGIN_PLATFORM.FACEBOOK:
				PLServiceManager.Facebook.signOut();
				break;
			case GameManager.ENUM_LOGIN_PLATFORM.ANDROID:
				PLServiceManager.GamePlatformInstance.signOut();
				break;
			case GameManager.ENUM_LOGIN_PLATFORM.IOS:
                PLServiceManager.GamePlatformInstance.signOut();
                break;
		}
	}
 

	void ResponseUserLink(SimpleJSON.JSONNode data)
	{
		// Success means a non-null reply with no "error" key; LoginType is then updated before
		// PlatformUpdate so the buttons redraw as linked.
		JSONNode error = (data == null) ? null : data["error"];
		if (data != null && error == null)
		{
			SingleInstance<GameManager>.Instance.LoginType = SavedPlatform;
			PopupInstance<Popup_Message>.Show().setMessage(SingleInstance<StringManager>.Instance.getString("SettingPlatformLinkSuccess"));
			PlatformUpdate();
		}
		else
		{
			switch (error == null ? null : error.Value)
			{
				// An already-linked key only shows an error and keeps the platform session, while
				// any other failure, including a null reply, signs out first.
				case "already_link_account":
					PopupInstance<Popup_Message>.Show().setMessage(SingleInstance<StringManager>.Instance.getString("SettingPlatformLinkError"));
					break;
				default:
					CancelAlreadyLinkUser();
					PopupInstance<Popup_Message>.Show().setMessage(SingleInstance<StringManager>.Instance.getString("UserPlatformFailMessage"));
					break;
			}
		}
	}
	#endregion

	/// <summary>
	/// Clears the platform event that onClickPlatform registered when sign-in fails.
	/// </summary>
	void onFailLoginPlatform()
	{
		PlatformManager.Instance.PlatformEvent(false);
	}
	#endregion

	/// <summary>
	/// Community and FAQ pages open from URLs kept in the flexible client data, in a web view with
	/// no title bar.
	/// </summary>
	void onClickCommunity()
	{
		string url = ClientDataManager.Instance.getFlexibleClientData("ServiceCommunityUrl");
		PLServiceManager.WebView.startWebView(url, null, PLWebViewPlugin.PLWebViewType.NO_TITLE_BAR);
	}

	void onClickFAQ()
	{
		string url = ClientDataManager.Instance.getFlexibleClientData("ServiceHelpUrl");
        PLServiceManager.WebView.startWebView(url, null, PLWebViewPlugin.PLWebViewType.NO_TITLE_BAR);
	}

#endregion
}
