using System;

/// <summary>The player's guild.</summary>
public class UnionModel : Singleton<UnionModel>
{
    public long MyUnionID;

    public bool HaveUnion
    {
        get { return MyUnionID > 0; }
    }

    public GuildMemberJob GetMyJob()
    {
        throw new NotImplementedException("#9");
    }

    public TUnionIcon GetUnionIconByID(int id)
    {
        return Singleton<TUnionIconManager>.Instance.GetItem(id);
    }
}
