/*
 * Init rebuilds the element list from ElementInfo records and UpdateElement swaps one in by id;
 * both then run Recalculate, so the totals follow the list. ToData copies each record and attaches
 * its TElement row, looked up by code. Recalculate zeroes the totals and adds each element's
 * TElementLevel values by type. The upgrade set is separate: it holds ids by onlyId and is never
 * changed by Init or UpdateElement.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The player's elements (buildings and guards), and what their levels give: the creators' speed
/// and store, the totem's protected gold.
/// </summary>
public class ElementModel : Singleton<ElementModel>
{
    public int GoldSpeed;
    public int StoneSpeed;
    public int GoldCapacity;
    public int ProetectedGoldCap;
    public int StoneCapacity;
    private List<ElementDataInfo> elements = new List<ElementDataInfo>();

    public List<ElementDataInfo> GetAllElements
    {
        get { return elements; }
    }

    public void Init(List<ElementInfo> list)
    {
        // A new list, so one handed out earlier by GetAllElements keeps its old contents.
        elements = new List<ElementDataInfo>();
        foreach (ElementInfo info in list)
            elements.Add(ToData(info));
        Recalculate();
    }

    /// <summary>Puts an element the server changed in place of the old one.</summary>
    public ElementDataInfo UpdateElement(ElementInfo info)
    {
        ElementDataInfo data = ToData(info);
        // Matched by id; an id not yet known is appended as a new element.
        int i = elements.FindIndex(e => e.OnlyId == info.id);
        if (i >= 0)
            elements[i] = data;
        else
            elements.Add(data);
        Recalculate();
        return data;
    }

    private static ElementDataInfo ToData(ElementInfo info)
    {
        TElement table = Singleton<TElementManager>.Instance.GetItem(info.code, true);
        return new ElementDataInfo
        {
            OnlyId = info.id,
            Table = table,
            Name = table.elementName,
            type = (UnitType)table.unitType,
            Level = info.level,
            useSkin = info.useSkin,
            upgradeEndTime = info.upgradeEnd,
            IsVision = info.isVision,
        };
    }

    private void Recalculate()
    {
        // Example: gold creators whose level rows give speeds 10 and 15 end with GoldSpeed 25.
        GoldSpeed = GoldCapacity = StoneSpeed = StoneCapacity = ProetectedGoldCap = 0;
        foreach (ElementDataInfo e in elements)
        {
            TElementLevel lv = Singleton<TElementLevelManager>.Instance.GetLevel(e.Table.ID, e.Level);
            // An element whose level has no row adds nothing.
            if (lv == null)
                continue;
            if (e.type == UnitType.GoldCreator)
            {
                GoldSpeed += lv.speed;
                GoldCapacity += lv.capacity;
            }
            else if (e.type == UnitType.StoneCreator)
            {
                StoneSpeed += lv.speed;
                StoneCapacity += lv.capacity;
            }
            else if (e.type == UnitType.Totem)
            {
                // A totem's capacity counts only toward ProetectedGoldCap, not GoldCapacity.
                ProetectedGoldCap += lv.capacity;
            }
        }
    }

    public ElementDataInfo GetElementInfoById(long onlyId)
    {
        return elements.Find(e => e.OnlyId == onlyId);
    }

    public List<ElementDataInfo> GetElementInfoList(UnitType type)
    {
        return elements.FindAll(e => e.type == type);
    }

    /// <summary>The elements with an upgrade request on its way.</summary>
    private readonly HashSet<long> upgradeList = new HashSet<long>();

    public void AddUpgradeList(long onlyId)
    {
        upgradeList.Add(onlyId);
    }

    public bool IsInUpgradeList(long onlyId)
    {
        return upgradeList.Contains(onlyId);
    }

    public void RemoveUpgradeList(long onlyId)
    {
        upgradeList.Remove(onlyId);
    }
}
