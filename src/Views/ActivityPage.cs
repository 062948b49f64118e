using System;

/// <summary>An activity page whose content is its labels: RefreshContent refreshes them, then calls back.</summary>
public abstract class ActivityPage : AItemBase
{
    public void RefreshContent(Action callBack = null)
    {
        RefreshLabel();
        if (callBack != null)
            callBack();
    }
}
