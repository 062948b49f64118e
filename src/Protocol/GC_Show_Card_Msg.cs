using System.Collections.Generic;

/// <summary>Month card (beans[0]) and year card (beans[1]): 0 none, 1 owned and claimable, 2 claimed.</summary>
public class GC_Show_Card_Msg
{
    public long endTime;
    public List<ActivityStateBean> beans;
}
