using System.Collections.Generic;

/// <summary>The amounts of the goods an answer changed.</summary>
public class GC_Goods_Msg
{
    public List<ShowItemInfo> goods = new List<ShowItemInfo>();
}
