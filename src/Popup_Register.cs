/*
 * Registers a new account from a popup where the player enters an email-form id and a password
 * twice, ticks the terms checkbox and may tick the super account box. onClickRegister validates
 * the inputs locally, then either sends them to register_user.php or shows a message. responseApi
 * closes the popup on success, or maps the server's error string onto the same enum so both paths
 * share showErrorMessage. UIUpdate empties the inputs and the terms check each time the popup is
 * refreshed.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class Popup_Register : Popup_UpDownAnimation<Popup_Register> 
{
	private enum ENUM_REGISTER_ERROR
	{
		NONE,
		ACCESS_TERM,
		IDERROR,
		PWERROR1,
		PWERROR2,
		EMAILERROR,
		EXIST_ID
	}
	
	public BtnCheck CheckObj;
	public BtnCheck SuperObj;
	public UIInput IdInput;
	public UIInput PwInput;
	public UIInput Pw2Input;
	public GameObject AccessRangeObj;
	public GameObject TermRangeObj;
	public GameObject SuperAccountObj;
	
	/// <summary>
	/// Static settings read by the popup base: a background that does not close the popup when
	/// touched, touch blocking, and the prefab path to load.
	/// </summary>
	static Popup_Register()
	{
		_IsBg = true;		
		_IsBgExit = false;		
		_IsPreventTouch = true;
		_PopupName = "Prefabs/UI/Scene/IntroScene/Popup_Register";		
	}
	
	protected override void onStart()
    {
        base.onStart();

        NGUIManager.WidgetsSort(AccessRangeObj, 5, UIWidget.Pivot.Center);
        NGUIManager.WidgetsSort(TermRangeObj, 5, UIWidget.Pivot.Center);
        NGUIManager.WidgetsSort(SuperAccountObj, 5, UIWidget.Pivot.Center);
    }

    protected override void UIUpdate()
    {
        base.UIUpdate();

        // Empties the entries so a reopened popup starts blank; SuperObj is not reset, so its last
        // state carries over.
        IdInput.value = null;
        PwInput.value = null;
        Pw2Input.value = null;
        CheckObj.IsEnable = false;
    }

	public void onClickRegister()
	{
		ENUM_REGISTER_ERROR error = ENUM_REGISTER_ERROR.NONE;
		
		// Checks run in order and each failure overwrites error, so only the last failing check is
		// reported. PWERROR2 wins over PWERROR1, then IDERROR, EMAILERROR and ACCESS_TERM;
		// unticked terms plus mismatched passwords shows only the mismatch message.
		if( !CheckObj.IsEnable )				error = ENUM_REGISTER_ERROR.ACCESS_TERM;
		if( !Regex.IsMatch(IdInput.value, @"^[\w\-\._]+@([\w-]+\.)+[\w-]+$") )	error = ENUM_REGISTER_ERROR.EMAILERROR;
		// Ids shorter than 6 characters, or with no ASCII letter or digit anywhere, fail here even
		// if they matched the email pattern.
		if( IdInput.value.Length < 6 || !Regex.IsMatch(IdInput.value, "[0-9a-zA-Z]") )	error = ENUM_REGISTER_ERROR.IDERROR;
		if( PwInput.value.Length < 8 )																	error = ENUM_REGISTER_ERROR.PWERROR1;
		if( PwInput.value != Pw2Input.value )															error = ENUM_REGISTER_ERROR.PWERROR2;
		
		if( error == ENUM_REGISTER_ERROR.NONE )
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();			
			fields.Add("user_id", IdInput.value);
			fields.Add("user_pw", PwInput.value);
			// The server receives the super flag as the string "0" or "1".
			fields.Add("is_super", (SuperObj.IsEnable == false) ? "0" : "1");

            SingleInstance<NetworkManager>.Instance.requestApi("gamedata/register_user.php", fields, responseApi);
		}
		else
		{
			showErrorMessage(error);
		}
	}

	void responseApi(SimpleJSON.JSONNode data) 
	{
        // A reply with no error key counts as success.
        if (data["error"] == null)
        {
            SimpleJSON.JSONNode userinfo = data["user"];
            onClickExit();
        }
        else
        {
            string error = data["error"].Value;
            // Unrecognised server error strings stay NONE, which showErrorMessage ignores, so the
            // popup stays open with no message.
            ENUM_REGISTER_ERROR type = ENUM_REGISTER_ERROR.NONE;

            if (error == "error_id")
                type = ENUM_REGISTER_ERROR.IDERROR;
            else if (error == "error_pw")
                type = ENUM_REGISTER_ERROR.PWERROR1;
            else if (error == "error_email")
                type = ENUM_REGISTER_ERROR.EMAILERROR;
            else if (error == "exist_id")
                type = ENUM_REGISTER_ERROR.EXIST_ID;

            showErrorMessage(type);
        }
    }
	
	void showErrorMessage( ENUM_REGISTER_ERROR type )
	{
		if( type == ENUM_REGISTER_ERROR.NONE )
			return;
		
		Popup_Message popup = PopupInstance<Popup_Message>.Show();
		
		switch( type )
		{
		case ENUM_REGISTER_ERROR.ACCESS_TERM:	popup.setMessage( SingleInstance<StringManager>.Instance.getString("IntroAccessTermError") );	break;
		case ENUM_REGISTER_ERROR.EMAILERROR:	popup.setMessage( SingleInstance<StringManager>.Instance.getString("RegisterEmailError") );		break;
		case ENUM_REGISTER_ERROR.IDERROR:		popup.setMessage( SingleInstance<StringManager>.Instance.getString("RegisterIdError") );		break;
		case ENUM_REGISTER_ERROR.PWERROR1:		popup.setMessage( SingleInstance<StringManager>.Instance.getString("RegisterPwError1") );		break;
		case ENUM_REGISTER_ERROR.PWERROR2:		popup.setMessage( SingleInstance<StringManager>.Instance.getString("RegisterPwError2") );		break;
		case ENUM_REGISTER_ERROR.EXIST_ID:		popup.setMessage( SingleInstance<StringManager>.Instance.getString("RegisterExistIdError") );	break;			
		}
	}
}
