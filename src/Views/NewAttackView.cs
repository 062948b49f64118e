using System;
using System.Collections.Generic;

/// <summary>The attack panel.</summary>
public class NewAttackView : APanelBase
{
    public static NewAttackView Instance
    {
        get { return Singleton<NewAttackView>.Instance; }
    }

    public void RefreshAnchor()
    {
        throw new NotImplementedException("#11");
    }
}
