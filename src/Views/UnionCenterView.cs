using System;
using System.Collections.Generic;

/// <summary>The friends and guild panel.</summary>
public class UnionCenterView : APanelBase
{
    public static UnionCenterView Instance
    {
        get { return Singleton<UnionCenterView>.Instance; }
    }

    public void RefreshFriendOneKey()
    {
        throw new NotImplementedException("#9");
    }
}
