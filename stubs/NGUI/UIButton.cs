// Stand-in for NGUI's UIButton (outside code): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public UISprite BtnSprite { get; set; }
    public GameObject cachedGameObject { get; set; }
    public Transform cachedTransform { get; set; }
    public string disabledSprite;
    public bool isEnabled { get; set; }
    public string normalSprite { get; set; }
    public List<EventDelegate> onClick;
}
