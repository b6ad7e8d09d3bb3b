// Stand-in for NGUI's UICamera (outside code): the camera that draws the UI. IsShowTooltip is this project's
// addition (set while a tooltip is shown). The host delivers the touch messages (OnClick, OnPress, OnTooltip)
// itself with SendMessage.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> live = new List<UICamera>();

    public static bool IsShowTooltip { get; set; }

    // The Camera beside the first enabled UICamera; null when there is none.
    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera c in live)
                if (c != null)
                    return c.GetComponent<Camera>();
            return null;
        }
    }

    void OnEnable()
    {
        live.Add(this);
    }

    void OnDisable()
    {
        live.Remove(this);
    }
}
