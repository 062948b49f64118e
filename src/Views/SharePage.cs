using System;

/// <summary>The share page.</summary>
public class SharePage : AItemBase
{

    public void RefreshContent(Action callBack = null)
    {
        throw new NotImplementedException("#6");
    }
}
