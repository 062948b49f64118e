using System.Collections.Generic;

/// <summary>The activity list.</summary>
public class GC_Show_Activity_Msg
{
    public List<Activity> activityList;
}
