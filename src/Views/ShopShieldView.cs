using System;
using System.Collections.Generic;

/// <summary>A shop page the treasure shop closes when it opens.</summary>
public class ShopShieldView : APanelBase
{
    public static ShopShieldView Instance
    {
        get { return Singleton<ShopShieldView>.Instance; }
    }
}
