using System;
using System.Collections.Generic;

public class ShopModel : Singleton<ShopModel>
{
    public List<TTreasure> GetAllTreasure()
    {
        throw new NotImplementedException("#8");
    }
}
