using System;
using System.Collections.Generic;

/// <summary>A shop page the treasure shop closes when it opens.</summary>
public class ShopGuardView : APanelBase
{
    public static ShopGuardView Instance
    {
        get { return Singleton<ShopGuardView>.Instance; }
    }
}
