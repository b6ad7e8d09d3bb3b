// Stand-in for NGUI's UILabel (outside code): a text widget; the text and its effect are kept, nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
    [field: SerializeField] public UILabel.Effect effectStyle { get; set; }
    [field: SerializeField] public string text { get; set; }

    public enum Effect
    {
        None,
        Outline,
    }
}
