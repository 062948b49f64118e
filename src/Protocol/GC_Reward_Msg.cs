using System.Collections.Generic;

/// <summary>The rewards of a claim, and the new amounts of the goods they changed.</summary>
public class GC_Reward_Msg
{
    public List<ShowItemInfo> rewardList = new List<ShowItemInfo>();
    public List<ShowItemInfo> goods = new List<ShowItemInfo>();
    public List<int> skins = new List<int>();
}
