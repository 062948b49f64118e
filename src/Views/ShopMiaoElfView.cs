using System;
using System.Collections.Generic;

/// <summary>A shop page the treasure shop closes when it opens.</summary>
public class ShopMiaoElfView : APanelBase
{
    public static ShopMiaoElfView Instance
    {
        get { return Singleton<ShopMiaoElfView>.Instance; }
    }
}
