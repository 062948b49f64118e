using System;
using System.Collections.Generic;

/// <summary>
/// A grid group that keeps one item selected: the new one gets InSelect, the old one NoSelect.
/// SelectItemIndex is the selected item's index, or -1 for none.
/// </summary>
public class UISelectGridGroup<T> : UIGridGroup<T> where T : ASelectItemBase, new()
{
    private int selectIndex = -1;

    public int SelectItemIndex
    {
        get { return selectIndex; }
        set
        {
            setSelectItem(value >= 0 && value < itemList.Count ? itemList[value] : null);
        }
    }

    public void setSelectItem(T item)
    {
        int index = item == null ? -1 : itemList.IndexOf(item);
        if (selectIndex >= 0 && selectIndex < itemList.Count && selectIndex != index)
            itemList[selectIndex].NoSelect();
        selectIndex = index;
        if (item != null)
            item.InSelect();
    }

    public override void DefaultRefresh<D>(List<D> list, Action<T, D> onItem = null, Action<T, D> onNew = null, int startIndex = 0)
    {
        base.DefaultRefresh(list, onItem, onNew, startIndex);
        if (selectIndex >= (list == null ? 0 : list.Count - startIndex))
            selectIndex = -1;
        // Every item but the selected one shows itself unselected.
        for (int i = 0; i < itemList.Count; i++)
            if (i != selectIndex)
                itemList[i].NoSelect();
    }
}
