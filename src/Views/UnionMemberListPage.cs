using System;

/// <summary>The guild members tab.</summary>
public class UnionMemberListPage : AItemBase
{

    public void RefreshContent(Action callBack = null)
    {
        throw new NotImplementedException("#9");
    }
}
