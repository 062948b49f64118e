using System;

/// <summary>The guild box tab.</summary>
public class UnionBoxPage : AItemBase
{

    public void RefreshContent(Action callBack = null)
    {
        throw new NotImplementedException("#9");
    }
}
