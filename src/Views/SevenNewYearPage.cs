using System;

/// <summary>The holiday seven-day page.</summary>
public class SevenNewYearPage : AItemBase
{

    public void RefreshContent(Action callBack = null)
    {
        throw new NotImplementedException("#6");
    }
}
