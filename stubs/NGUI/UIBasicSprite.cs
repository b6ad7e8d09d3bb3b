// Stand-in for NGUI's UIBasicSprite (outside code): the base of sprites and textures, with the filled part (0 to 1).
using System;
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    [SerializeField] float fill = 1f;

    public float fillAmount
    {
        get { return fill; }
        set { fill = Math.Max(0f, Math.Min(1f, value)); }
    }
}
