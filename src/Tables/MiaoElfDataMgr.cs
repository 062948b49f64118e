using System;

/// <summary>Look-up of the diamond price table by goods type.</summary>
public class MiaoElfDataMgr : Singleton<MiaoElfDataMgr>
{
    public TMiaoElf getTMiaoElfByType(int type)
    {
        return Array.Find(Singleton<TMiaoElfManager>.Instance.GetAllItem(), e => e.type == type);
    }
}
