// Stand-in for NGUI's UIInput (outside code): a text field; its value is shown on its label.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    [SerializeField] string text = "";

    public string value
    {
        get { return text; }
        set
        {
            text = value ?? "";
            UILabel label = GetComponentInChildren<UILabel>(true);
            if (label != null)
                label.text = text;
        }
    }
}
