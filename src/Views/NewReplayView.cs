using System;
using System.Collections.Generic;

/// <summary>The panel of a replay; status 1 replays an own attack, 2 a defence.</summary>
public class NewReplayView : APanelBase
{
    public static NewReplayView Instance
    {
        get { return Singleton<NewReplayView>.Instance; }
    }

    public static int status;

    public void RefreshAnchor()
    {
        throw new NotImplementedException("#11");
    }
}
