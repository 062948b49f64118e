using System.Collections.Generic;

/// <summary>Daily tasks or achievements: each task's id and state (0 running, 1 done, 2 claimed).</summary>
public class GC_TaskList_Msg
{
    public List<ActivityStateBean> tasks = new List<ActivityStateBean>();
}
