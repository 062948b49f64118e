using System.Collections.Generic;

/// <summary>The daily top-up: the tiers' states and the box state (1 claimable, 2 claimed).</summary>
public class GC_DayRechargeActivity_Msg
{
    public List<ActivityStateBean> stateList;
    public int state;
}
