using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A recycling list: it keeps at most VisibleRows items and hands each the data row at its
/// dataIndex; refreshing with a new list reuses the same items.
/// </summary>
public class UILoopGroup<T, D> where T : LoopItemBase, new()
{
    public const int VisibleRows = 8;

    private UIGridGroup<T> group = new UIGridGroup<T>();
    private UILoop<T> loop = new UILoop<T>();

    public UILoop<T> Loop
    {
        get { return loop; }
    }

    public void setObj(GameObject obj, Comparison<Transform> sort = null)
    {
        group.setObj(obj, sort);
    }

    public void DefaultRefresh(List<D> list, bool resetPosition)
    {
        List<D> shown = list.Count > VisibleRows ? list.GetRange(0, VisibleRows) : list;
        group.DefaultRefresh(shown, (item, row) => item.dataIndex = shown.IndexOf(row), null, 0);
        loop.LoopItemList = group.CurList.FindAll(item => item.IsActive);
        if (resetPosition)
        {
            UIScrollView sv = group.CurList.Count > 0 ? group.CurList[0].Trans.GetComponentInParent<UIScrollView>() : null;
            if (sv != null)
                sv.ResetPosition();
        }
    }
}
