using System;

/// <summary>The seven-day login page.</summary>
public class SevenDayPage : AItemBase
{

    public void RefreshContent(Action callBack = null)
    {
        throw new NotImplementedException("#6");
    }
}
