using System;

/// <summary>The skin gift page.</summary>
public class NewYearSkinPage : AItemBase
{

    public void RefreshContent(Action callBack = null)
    {
        throw new NotImplementedException("#6");
    }
}
