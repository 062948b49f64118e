using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds one item per data row from the grid's template child (its first child, kept hidden),
/// orders the rows with the grid's sort and repositions the grid.
/// </summary>
public class UIGridGroup<T> where T : AItemBase, new()
{
    protected GameObject gridObj;
    protected GameObject template;
    protected Comparison<Transform> sort;
    protected List<T> itemList = new List<T>();

    public List<T> CurList
    {
        get { return itemList; }
    }

    public virtual void setObj(GameObject obj, Comparison<Transform> sort = null)
    {
        gridObj = obj;
        this.sort = sort;
        template = obj.transform.childCount > 0 ? obj.transform.GetChild(0).gameObject : UIUtility.Control("item", obj);
        template.SetActive(false);
    }

    public void DefaultRefresh<D>(List<D> list, int startIndex)
    {
        DefaultRefresh(list, null, null, startIndex);
    }

    /// <summary>
    /// Shows one item per row from startIndex on: existing items are reused, missing ones are
    /// built, the rest are hidden. onItem runs before each item's Refresh, onNew after an item is
    /// built.
    /// </summary>
    public virtual void DefaultRefresh<D>(List<D> list, Action<T, D> onItem = null, Action<T, D> onNew = null, int startIndex = 0)
    {
        int count = 0;
        for (int i = startIndex; list != null && i < list.Count; i++, count++)
        {
            T item;
            if (count < itemList.Count)
            {
                item = itemList[count];
            }
            else
            {
                item = CreateItem(count);
                if (onNew != null)
                    onNew(item, list[i]);
            }
            item.IsActive = true;
            if (onItem != null)
                onItem(item, list[i]);
            item.Refresh(list[i]);
        }
        for (int i = count; i < itemList.Count; i++)
            itemList[i].IsActive = false;
        Reposition();
    }

    public void Refresh<D>(List<D> list, Action<T, D> onItem = null)
    {
        DefaultRefresh(list, onItem);
    }

    protected T CreateItem(int index)
    {
        GameObject go = UnityEngine.Object.Instantiate(template);
        go.transform.SetParent(gridObj.transform, false);
        go.name = index.ToString("D3");
        go.SetActive(true);
        T item = new T();
        item.setObj(go);
        item.AddEventListener();
        itemList.Add(item);
        return item;
    }

    protected void Reposition()
    {
        UIGrid grid = gridObj.GetComponent<UIGrid>();
        if (grid == null)
            return;
        grid.onCustomSort = sort;
        grid.Reposition();
    }

    public void sendPara(object args)
    {
        foreach (T item in itemList)
            item.getPara(args);
    }

    public void AddEventListener()
    {
        foreach (T item in itemList)
            item.AddEventListener();
    }

    public void RemoveEventListener()
    {
        foreach (T item in itemList)
            item.RemoveEventListener();
    }

    public void RefreshLabel()
    {
        foreach (T item in itemList)
            item.RefreshLabel();
    }

    public void CloseUI()
    {
        foreach (T item in itemList)
            item.CloseUI();
    }
}
