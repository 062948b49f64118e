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
        return Singleton<TSkinManager>.Instance.GetItem(id);
    }

    public List<TSkin> getHavaTSkinListByType(int actionType)
    {
        throw new NotImplementedException("#10");
    }

    /// <summary>A skin's bonuses by kind (1 hit points, 2 and 3 damage), from "kind_percent|…": "2_10" is +10% damage.</summary>
    public Dictionary<int, float> getSkinAttrBySkin(TSkin skin)
    {
        Dictionary<int, float> attrs = new Dictionary<int, float>();
        if (skin == null || string.IsNullOrEmpty(skin.addAttribute))
            return attrs;
        foreach (string part in skin.addAttribute.Split('|'))
        {
            string[] kv = part.Split('_');
            attrs[int.Parse(kv[0])] = float.Parse(kv[1], System.Globalization.CultureInfo.InvariantCulture) / 100f;
        }
        return attrs;
    }

    /// <summary>True when the player owns the skin.</summary>
    public bool isHava(int skinId)
    {
        return Singleton<UserModel>.Instance.Skins.Contains(skinId);
    }
}
