/*
 * Shows a choice of login platform, passes the index of the pressed button to the callback given
 * through setData, and then closes itself.
 */
using UnityEngine;




//-- 통합 로그인 UI
public class Popup_SelectLoginPlatform : PopupInstance<Popup_SelectLoginPlatform> 
{

	[SerializeField] private UIButton googleplayButton = null;
	[SerializeField] private UIButton facebookButton = null;

	private System.Action<int> _callback = null;

	static Popup_SelectLoginPlatform()
	{
		_IsPreventTouch = true;
		_IsBg = true;		
		_IsBgExit = false;
		_PopupName = "Prefabs/UI/Scene/IntroScene/Popup_SelectLoginPlatform";
	}

	protected override void onInit ()
	{
		base.onInit ();
        // Both buttons call onClick by name with a fixed argument: 0 for the Google Play button
        // and 1 for the Facebook button.
        EventDelegate googleEvent = new EventDelegate(this, "onClick");
        googleEvent.parameters[0].value = 0;
        googleplayButton.onClick.Add(googleEvent);

        EventDelegate facebookEvent = new EventDelegate(this, "onClick");
        facebookEvent.parameters[0].value = 1;
        facebookButton.onClick.Add(facebookEvent);
	}
	
	private void onClick(int index)
	{
		if(_callback != null)
			_callback(index);
		
		// Cleared after one use, so each setData callback fires at most once.
		_callback = null;
		onClickExit();
	}

	public void setData(System.Action<int> callback)
	{
		_callback = callback;
	}
	
	
}
