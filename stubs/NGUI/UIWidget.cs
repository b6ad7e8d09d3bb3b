// Stand-in for NGUI's UIWidget (outside code): a UI element's colour and alpha, depth and size (its position is
// its centre here). Nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
    [field: SerializeField] public Color color { get; set; } = Color.white;
    [field: SerializeField] public int depth { get; set; }
    [field: SerializeField] public int width { get; set; } = 100;
    [field: SerializeField] public int height { get; set; } = 100;

    public float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }

    // NGUI rebuilds the widget's geometry on the next draw; nothing is drawn here, so there is nothing to rebuild.
    public void SetDirty() { }

    public enum Pivot
    {
        TopLeft,
        Center,
    }
}
