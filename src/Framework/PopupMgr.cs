using System;
using System.Collections;

/// <summary>The actions of the player pop-up menu; each takes "id" and "name".</summary>
public class PopupMgr : Singleton<PopupMgr>
{
    public void OnCombat(Hashtable t)
    {
        throw new NotImplementedException("#9");
    }

    public void OnPersonalInfo(Hashtable t)
    {
        throw new NotImplementedException("#9");
    }

    public void OnRemoveFriend(Hashtable t)
    {
        throw new NotImplementedException("#9");
    }

    public void OnUnionInfo(Hashtable t)
    {
        throw new NotImplementedException("#9");
    }
}
