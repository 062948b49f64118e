using System;
using System.Collections.Generic;

/// <summary>A shop page the treasure shop closes when it opens.</summary>
public class ShopSkinView : APanelBase
{
    public static ShopSkinView Instance
    {
        get { return Singleton<ShopSkinView>.Instance; }
    }
}
