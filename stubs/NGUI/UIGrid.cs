// Stand-in for NGUI's UIGrid (outside code): lays its active children out in cells, maxPerLine to a row.
// cachedGameObject is this project's addition.
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public int maxPerLine;
    [SerializeField] float cellWidth = 200f;
    [SerializeField] float cellHeight = 200f;

    public GameObject cachedGameObject { get { return gameObject; } }

    // Active children in order, left to right from the grid's origin, then on down a row every maxPerLine
    // (all in one row when it is 0).
    public void Reposition()
    {
        int i = 0;
        for (int c = 0; c < transform.childCount; c++)
        {
            Transform child = transform.GetChild(c);
            if (!child.gameObject.activeSelf)
                continue;
            int column = maxPerLine > 0 ? i % maxPerLine : i;
            int row = maxPerLine > 0 ? i / maxPerLine : 0;
            child.localPosition = new Vector3(column * cellWidth, -row * cellHeight, child.localPosition.z);
            i++;
        }
    }
}
