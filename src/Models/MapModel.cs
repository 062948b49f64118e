using System;
using System.Collections.Generic;

/// <summary>The maps, the layouts being edited and the damage maths.</summary>
public class MapModel : Singleton<MapModel>
{
    public int EditEnableLayout;
    public EditType EditType;

    /// <summary>The damage a guard of this skin deals at a level (kind "2"), with the skin's bonus.</summary>
    public int CalcMaxDamage(int level, int useSkin, string kind)
    {
        return GetDamageOfSkinAndLevel(level, useSkin, kind);
    }

    /// <summary>
    /// A guard's stat of a kind ("1" hit points, "2" damage, "3" damage per step) at a level, not
    /// below minLevel, raised by its skin's bonus of that kind.
    /// </summary>
    public int GetDamageOfSkinAndLevel(int level, int useSkin, string kind, int minLevel = 0)
    {
        TSkin skin = Singleton<TSkinManager>.Instance.GetItem(useSkin, true);
        TElement ele = Singleton<TSelfElementMgr>.Instance.GetGuardByActionType(skin.actionType);
        TElementLevel lv = Singleton<TElementLevelManager>.Instance.GetLevel(ele.ID, Math.Max(level, minLevel));
        if (lv == null)
            return 0;
        int key = int.Parse(kind);
        int baseValue = key == 1 ? lv.hp : key == 2 ? lv.damage : lv.stepDamage;
        float bonus;
        Singleton<CultivateModel>.Instance.getSkinAttrBySkin(skin).TryGetValue(key, out bonus);
        return (int)Math.Round(baseValue * (1 + bonus));
    }

    public void InitNewLayout(int index)
    {
        throw new NotImplementedException("#12");
    }

    public void InitNewMap(int mapId)
    {
        throw new NotImplementedException("#12");
    }

    public void SaveLayout(int index)
    {
        throw new NotImplementedException("#12");
    }

    public void SaveLevelUpLayout()
    {
        throw new NotImplementedException("#12");
    }
}
