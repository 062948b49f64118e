using System;
using System.Collections.Generic;

/// <summary>The home panel, with a button for each screen.</summary>
public class NewHomeView : APanelBase
{
    public static NewHomeView Instance
    {
        get { return Singleton<NewHomeView>.Instance; }
    }

    public void RefreshAnchor()
    {
        throw new NotImplementedException("#5");
    }

    public void ShowDiamondEffect()
    {
        throw new NotImplementedException("#8");
    }
}
