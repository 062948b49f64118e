using System;
using System.Collections.Generic;

/// <summary>The guard menu's data: the entries of each element kind, skins and replacement guards.</summary>
public class CultivateModel : Singleton<CultivateModel>
{
    public TElement curTEle;
    public UnitsData curUnitData;

    private static readonly string[] Names = { "图鉴", "升级", "取消", "皮肤", "仓库", "更换", "精灵时间" };

    /// <summary>The menu entries of an element kind (CultivateType values), as a list the menu may filter.</summary>
    public List<int> getNameListByType(UnitType type)
    {
        List<CultivateType> entries = new List<CultivateType> { CultivateType.HandBook };
        switch (type)
        {
            case UnitType.Guard:
                entries.AddRange(new[] { CultivateType.LevelUp, CultivateType.Cancel, CultivateType.Skin, CultivateType.Change });
                break;
            case UnitType.GoldCreator:
            case UnitType.StoneCreator:
                entries.AddRange(new[] { CultivateType.LevelUp, CultivateType.Cancel, CultivateType.Skin, CultivateType.catTime });
                break;
            case UnitType.Totem:
                entries.AddRange(new[] { CultivateType.LevelUp, CultivateType.Cancel, CultivateType.Skin });
                break;
        }
        return entries.ConvertAll(e => (int)e);
    }

    public string getNameByType(CultivateType type)
    {
        return StrUtil.GetText(Names[(int)type]);
    }

    public string getIconNameByType(CultivateType type)
    {
        return "cultivate_" + type + "_icon";
    }

    /// <summary>The guards that can take a guard's place: every other guard but the stone man.</summary>
    public List<TElement> getAllGuardReMoveUse(TElement ele)
    {
        return new List<TElement>(Array.FindAll(Singleton<TElementManager>.Instance.GetAllItem(), e => e.unitType == (int)UnitType.Guard && e.ID != ele.ID && e.ID != StoneMan));
    }

    public const int StoneMan = 99;

    public TSkin getTSkinByID(int id)
    {
        return Singleton<TSkinManager>.Instance.GetItem(id);
    }

    /// <summary>The skins of an action type the player owns.</summary>
    public List<TSkin> getHavaTSkinListByType(int actionType)
    {
        return new List<TSkin>(Array.FindAll(Singleton<TSkinManager>.Instance.GetAllItem(), s => s.actionType == actionType && isHava(s.ID)));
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
