using System.Collections.Generic;

/// <summary>The rewards of a card claim.</summary>
public class GC_Reward_Card_Msg
{
    public List<ShowItemInfo> rewardList;
}
