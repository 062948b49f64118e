using System;

/// <summary>A row of the fish shop.</summary>
public class FishShopItem : ASelectItemBase
{
    public Action<FishShopItem> callBack;
}
