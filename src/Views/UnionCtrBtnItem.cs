using System;

/// <summary>A tab button of the friends and guild panel.</summary>
public class UnionCtrBtnItem : ASelectItemBase
{
    public Action<UnionCtrBtnItem> callBack;
    public UFPageType Page;

    public void UpdatePageRedPt()
    {
        throw new NotImplementedException("#9");
    }
}
