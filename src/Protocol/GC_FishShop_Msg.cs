using System.Collections.Generic;

/// <summary>The rows on sale in the fish shop this week.</summary>
public class GC_FishShop_Msg
{
    public List<int> ids = new List<int>();
}
