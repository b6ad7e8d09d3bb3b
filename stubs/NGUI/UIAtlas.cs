// Stand-in for NGUI's UIAtlas (outside code): a blank placeholder; sprites refer to it by name only, nothing is drawn.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
