using System.Collections.Generic;

public class ShopModel : Singleton<ShopModel>
{
    /// <summary>The treasure packs on sale: the paid ones (buyType 1) and the ad pack (4); gift packs (2) are sold in the gift shop.</summary>
    public List<TTreasure> GetAllTreasure()
    {
        return new List<TTreasure>(System.Array.FindAll(Singleton<TTreasureManager>.Instance.GetAllItem(), t => t.buyType == 1 || t.buyType == 4));
    }
}
