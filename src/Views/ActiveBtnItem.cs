using System;

/// <summary>A button of the activity centre.</summary>
public class ActiveBtnItem : ASelectItemBase
{
    public Action<ActiveBtnItem> callBack;
    public ActivePageType Page;
    public TActivityBtnState tActiveBtns;

    public void RefreshRedPt()
    {
        throw new NotImplementedException("#6");
    }
}
