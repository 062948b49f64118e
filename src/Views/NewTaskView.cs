using System;
using System.Collections.Generic;

/// <summary>The task panel.</summary>
public class NewTaskView : APanelBase
{
    public static NewTaskView Instance
    {
        get { return Singleton<NewTaskView>.Instance; }
    }

    public void RefreshCurOpenPage()
    {
        throw new NotImplementedException("#6");
    }
}
