// Stand-in for NGUI: UIGrid and UITable place their active children in order (by the sort they are
// given, else by name), one cell after another.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public Comparison<Transform> onCustomSort;

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf) list.Add(child);
        if (onCustomSort != null) list.Sort(onCustomSort);
        else list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return list;
    }

    public virtual void Reposition()
    {
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            int x = maxPerLine > 0 ? i % maxPerLine : i;
            int y = maxPerLine > 0 ? i / maxPerLine : 0;
            list[i].localPosition = new Vector3(x * cellWidth, -y * cellHeight, 0);
        }
    }
}

public class UITable : UIGrid
{
    public int columns;

    public override void Reposition()
    {
        maxPerLine = columns;
        base.Reposition();
    }
}
