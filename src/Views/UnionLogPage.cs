using System;

/// <summary>The guild log tab.</summary>
public class UnionLogPage : AItemBase
{

    public void RefreshContent(Action callBack = null)
    {
        throw new NotImplementedException("#9");
    }

    public void CheckUnionRedPt()
    {
        throw new NotImplementedException("#9");
    }
}
