// Stand-in for NGUI's UIEventTrigger (outside code): runs onPress or onRelease on the OnPress(bool) message and
// onClick on the OnClick message.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();

    void OnPress(bool pressed)
    {
        EventDelegate.Execute(pressed ? onPress : onRelease);
    }

    void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}
