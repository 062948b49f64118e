using System;
using System.Collections.Generic;

/// <summary>The handbook page of an element: its name, description, level and skin.</summary>
public class HandbookView : APanelBase
{
    public static HandbookView Instance
    {
        get { return Singleton<HandbookView>.Instance; }
    }

    public void RefreshPanel(TElement ele, TSkin skin, int a = 0, bool b = true)
    {
        throw new NotImplementedException("#10");
    }

    public void RefreshPanel(ElementDataInfo info, int actionType)
    {
        throw new NotImplementedException("#10");
    }

    public void OpenFromUI(bool b)
    {
        throw new NotImplementedException("#10");
    }
}
