using System.Collections.Generic;

/// <summary>The rewards of a claim, and the new amounts of the goods they changed.</summary>
public class GC_Reward_Msg
{
    public List<ShowItemInfo> rewardList = new List<ShowItemInfo>();
    public List<ShowItemInfo> goods = new List<ShowItemInfo>();
    public List<int> skins = new List<int>();
    /// <summary>The ad counters after an ad reward; null for other rewards.</summary>
    public GC_Ad_Info_Msg ad;
    /// <summary>The first top-up state after its reward (0 not yet, 1 claimable, 2 claimed).</summary>
    public int firstRecharge;
}
