using System;

/// <summary>The new products page.</summary>
public class NewProductsPage : AItemBase
{

    public void RefreshContent(Action callBack = null)
    {
        throw new NotImplementedException("#6");
    }
}
