using System;

/// <summary>The month and year card page.</summary>
public class MonthCardPage : AItemBase
{

    public void RefreshContent(Action callBack = null)
    {
        throw new NotImplementedException("#6");
    }
}
