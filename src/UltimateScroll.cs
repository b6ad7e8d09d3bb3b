using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A vertical list that makes only the cells its view has room for and reuses them for all rows:
/// the count callback gives the number of rows, the notification callback binds a cell to a row.
/// </summary>
public class UltimateScroll : MonoBehaviour
{
    public float CellHeight = 100f;
    public float ViewHeight = 500f;

    public delegate int OnListCount();
    public delegate void OnListNotification(int cellIndex, int dataIndex);

    List<GameObject> Cells;
    OnListCount CountCallback;
    OnListNotification NotiCallback;
    int FirstIndex;

    public bool IsInit
    {
        get { return Cells != null; }
    }

    public List<T> setUltimateScroll<T>(GameObject cellPrefab, OnListCount countCallback, OnListNotification notiCallback) where T : Component
    {
        CountCallback = countCallback;
        NotiCallback = notiCallback;
        Cells = new List<GameObject>();
        List<T> list = new List<T>();
        int count = (int)Math.Ceiling(ViewHeight / CellHeight) + 1;
        for (int i = 0; i < count; ++i)
        {
            GameObject cell = (GameObject)Instantiate(cellPrefab);
            cell.name = cellPrefab.name + i;
            cell.transform.parent = transform;
            cell.transform.localPosition = new Vector3(0f, -CellHeight * i, 0f);
            Cells.Add(cell);
            list.Add(cell.GetComponent<T>());
        }
        return list;
    }

    /// <summary>
    /// Scrolls so that the row index is at the top, as far as the rows reach.
    /// </summary>
    public void ResetPosition(int index = 0)
    {
        int maxFirst = CountCallback() - (int)(ViewHeight / CellHeight);
        FirstIndex = Math.Max(0, Math.Min(index, maxFirst));
    }

    /// <summary>
    /// Binds every cell to its row again; cells past the last row are hidden.
    /// </summary>
    public void CallNotiAllCell()
    {
        int count = CountCallback();
        for (int i = 0; i < Cells.Count; ++i)
        {
            Cells[i].SetActive(FirstIndex + i < count);
            if (FirstIndex + i < count)
                NotiCallback(i, FirstIndex + i);
        }
    }

    // NGUI's scroll message (the wheel or a drag): one row per step.
    void OnScroll(float delta)
    {
        ResetPosition(FirstIndex - (int)delta);
        CallNotiAllCell();
    }
}
