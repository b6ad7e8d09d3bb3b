using System.Collections;
using UnityEngine;

/// <summary>
/// A popup that slides up from below the screen each time it is shown, then calls FinishMoveOn.
/// </summary>
public class Popup_UpDownAnimation<T> : PopupInstance<T> where T : PopupInstance<T>
{
    const float MoveTime = 0.3f;

    protected override void UIUpdate()
    {
        base.UIUpdate();
        StopCoroutine("MoveOn");
        StartCoroutine("MoveOn");
    }

    IEnumerator MoveOn()
    {
        float startY = -SingleInstance<PopupManager>.Instance.ScreenSize.y;
        for (float t = 0f; t < MoveTime; t += Time.deltaTime)
        {
            PopupPos = new Vector3(0f, startY * (1f - t / MoveTime), 0f);
            yield return null;
        }
        PopupPos = new Vector3(0f, 0f, 0f);
        FinishMoveOn();
    }

    protected virtual void FinishMoveOn() { }
}
