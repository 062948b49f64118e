using System;

/// <summary>Look-ups of the skin table by action type.</summary>
public class TSelfSkinMgr : Singleton<TSelfSkinMgr>
{
    /// <summary>
    /// The skin an element of this action type wears at a level: the skin that comes with the
    /// element (buyType 1) of the highest level not above it.
    /// </summary>
    public TSkin getDefaultSkin(int actionType, int level = 0)
    {
        TSkin best = null;
        foreach (TSkin skin in Singleton<TSkinManager>.Instance.GetAllItem())
            if (skin.actionType == actionType && skin.buyType == 1 && skin.level <= level && (best == null || skin.level > best.level))
                best = skin;
        return best;
    }

    /// <summary>The skin of a building (element type 0), which does not change with its level.</summary>
    public TSkin getJiGuanDefaultSkin(int actionType)
    {
        return Array.Find(Singleton<TSkinManager>.Instance.GetAllItem(), s => s.actionType == actionType && s.buyType == 1);
    }
}
