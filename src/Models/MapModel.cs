using System;

/// <summary>The maps, the layouts being edited and the damage maths.</summary>
public class MapModel : Singleton<MapModel>
{
    public int EditEnableLayout;
    public EditType EditType;

    public int CalcMaxDamage(int level, int useSkin, string kind)
    {
        throw new NotImplementedException("#4");
    }

    public int GetDamageOfSkinAndLevel(int level, int useSkin, string kind, int y = 0)
    {
        throw new NotImplementedException("#4");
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
