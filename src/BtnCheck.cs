using System;
using UnityEngine;

/// <summary>
/// A check box: a click flips IsEnable, shows or hides the check mark and runs ClickCallback.
/// </summary>
public class BtnCheck : MonoBehaviour
{
    public UISprite CheckSprite;

    bool _IsEnable;

    public Action ClickCallback { get; set; }

    public bool IsEnable
    {
        get { return _IsEnable; }
        set
        {
            _IsEnable = value;
            CheckSprite.gameObject.SetActive(value);
        }
    }

    void OnClick()
    {
        IsEnable = !IsEnable;
        if (ClickCallback != null)
            ClickCallback();
    }
}
