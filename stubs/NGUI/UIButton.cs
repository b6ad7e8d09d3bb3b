// Stand-in for NGUI's UIButton (outside code): runs its onClick delegates on the OnClick message while enabled,
// and shows normalSprite or disabledSprite on its sprite. BtnSprite, cachedGameObject and cachedTransform are
// this project's additions to NGUI.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string disabledSprite;
    [SerializeField] string normal;
    [SerializeField] bool enabledState = true;

    // The sprite on the button's object, else its first child sprite.
    public UISprite BtnSprite { get { return GetComponentInChildren<UISprite>(true); } }

    public GameObject cachedGameObject { get { return gameObject; } }

    public Transform cachedTransform { get { return transform; } }

    public string normalSprite
    {
        get { return normal; }
        set { normal = value; ShowState(); }
    }

    public bool isEnabled
    {
        get { return enabledState; }
        set { enabledState = value; ShowState(); }
    }

    void OnEnable()
    {
        ShowState();
    }

    void ShowState()
    {
        string name = enabledState ? normal : disabledSprite;
        UISprite sprite = BtnSprite;
        if (sprite != null && !string.IsNullOrEmpty(name))
            sprite.spriteName = name;
    }

    // UICamera sends OnClick to the touched object; the host does the same with SendMessage.
    void OnClick()
    {
        if (enabledState)
            EventDelegate.Execute(onClick);
    }
}
