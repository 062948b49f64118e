using System;

/// <summary>The monthly sign-in page.</summary>
public class EveryDayPage : AItemBase
{

    public void RefreshContent(Action callBack = null)
    {
        throw new NotImplementedException("#6");
    }
}
