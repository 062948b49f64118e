using System;
using System.Collections.Generic;

/// <summary>The gift shop.</summary>
public class ShopGiftsView : APanelBase
{
    public static ShopGiftsView Instance
    {
        get { return Singleton<ShopGiftsView>.Instance; }
    }

    public void RefreshContent(int linkGo)
    {
        throw new NotImplementedException("#8");
    }
}
