using System;
using System.Collections.Generic;

/// <summary>The panel of a running attack: steps and leaving.</summary>
public class NewAttackingView : APanelBase
{
    public static NewAttackingView Instance
    {
        get { return Singleton<NewAttackingView>.Instance; }
    }

    public void RefreshAnchor()
    {
        throw new NotImplementedException("#11");
    }
}
