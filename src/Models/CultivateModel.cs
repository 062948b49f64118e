using System;
using System.Collections.Generic;

/// <summary>The guard menu's data: its entries, skins and replacement guards.</summary>
public class CultivateModel : Singleton<CultivateModel>
{
    public TElement curTEle;
    public UnitsData curUnitData;

    public List<int> getNameListByType(UnitType type)
    {
        throw new NotImplementedException("#10");
    }

    public string getNameByType(CultivateType type)
    {
        throw new NotImplementedException("#10");
    }

    public string getIconNameByType(CultivateType type)
    {
        throw new NotImplementedException("#10");
    }

    public List<TElement> getAllGuardReMoveUse(TElement ele)
    {
        throw new NotImplementedException("#10");
    }

    public TSkin getTSkinByID(int id)
    {
        throw new NotImplementedException("#10");
    }

    public List<TSkin> getHavaTSkinListByType(int actionType)
    {
        throw new NotImplementedException("#10");
    }

    public Dictionary<int, float> getSkinAttrBySkin(TSkin skin)
    {
        throw new NotImplementedException("#10");
    }

    public bool isHava(int skinId)
    {
        throw new NotImplementedException("#10");
    }
}
