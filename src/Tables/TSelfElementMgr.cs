using System;

/// <summary>Look-ups of the element table by action type.</summary>
public class TSelfElementMgr : Singleton<TSelfElementMgr>
{
    /// <summary>The element of an action type; with logMissing a missing one is logged.</summary>
    public TElement GetGuardByActionType(int actionType, bool logMissing = true)
    {
        TElement ele = Array.Find(Singleton<TElementManager>.Instance.GetAllItem(), e => e.actionType == actionType);
        if (ele == null && logMissing)
            UnityEngine.Debug.LogError("No element of action type " + actionType);
        return ele;
    }
}
