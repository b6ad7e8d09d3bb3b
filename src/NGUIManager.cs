using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's NGUI helpers.
/// </summary>
public class NGUIManager
{
    /// <summary>
    /// Lays widgets side by side, gap apart, about the parent's position (a widget's position is its centre).
    /// Center: the row is centred on the parent. TopLeft: the row starts at the parent's position and runs to the
    /// right, hanging down from it. Without a list, the parent's active children that are widgets are laid out;
    /// inactive widgets take no room. The widgets are children of the parent (their local positions are set).
    /// </summary>
    public static void WidgetsSort(GameObject parent, float gap, UIWidget.Pivot pivot = UIWidget.Pivot.Center, UIWidget[] widgets = null)
    {
        if (parent == null)
            return;

        List<UIWidget> row = new List<UIWidget>();
        if (widgets == null)
        {
            for (int i = 0; i < parent.transform.childCount; ++i)
                row.Add(parent.transform.GetChild(i).GetComponent<UIWidget>());
        }
        else
            row.AddRange(widgets);
        row.RemoveAll(w => w == null || w.cachedGameObject.activeSelf == false);

        float total = -gap;
        foreach (UIWidget w in row)
            total += w.width + gap;

        float x = pivot == UIWidget.Pivot.TopLeft ? 0f : -total / 2f;
        foreach (UIWidget w in row)
        {
            float y = pivot == UIWidget.Pivot.TopLeft ? -w.height / 2f : 0f;
            w.cachedTransform.localPosition = new Vector3(x + w.width / 2f, y, w.cachedTransform.localPosition.z);
            x += w.width + gap;
        }
    }
}
