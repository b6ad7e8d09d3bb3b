// Stand-in for NGUI's UIWidgetContainer (outside code): only the base class of buttons and grids here.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}
