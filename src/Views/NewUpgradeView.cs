using System;
using System.Collections.Generic;

/// <summary>The upgrade of an element: the next level's cost and time.</summary>
public class NewUpgradeView : APanelBase
{
    public static NewUpgradeView Instance
    {
        get { return Singleton<NewUpgradeView>.Instance; }
    }

    public void Refresh(ElementDataInfo info)
    {
        throw new NotImplementedException("#10");
    }
}
