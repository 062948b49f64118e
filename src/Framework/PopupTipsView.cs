using System;
using System.Collections.Generic;

/// <summary>The pop-up menu of a player: a title and one button per action.</summary>
public class PopupTipsView : APanelBase
{
    public static PopupTipsView Instance
    {
        get { return Singleton<PopupTipsView>.Instance; }
    }

    public void RefreshContent(string title, List<PopupType> list, Action<PopupType> callBack)
    {
        throw new NotImplementedException("#3");
    }
}
