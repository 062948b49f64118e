using System;
using System.Collections.Generic;

/// <summary>The player's elements (buildings and guards) and the capacities and speeds they give.</summary>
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

    public ElementDataInfo GetElementInfoById(long onlyId)
    {
        throw new NotImplementedException("#4");
    }

    public List<ElementDataInfo> GetElementInfoList(UnitType type)
    {
        throw new NotImplementedException("#4");
    }

    public bool IsInUpgradeList(long onlyId)
    {
        throw new NotImplementedException("#10");
    }

    public void RemoveUpgradeList(long onlyId)
    {
        throw new NotImplementedException("#10");
    }
}
