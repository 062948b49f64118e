using System;

/// <summary>The confirm dialog and the lack-of-resource dialog.</summary>
public class NewTipView : APanelBase
{
    public static NewTipView Instance
    {
        get { return Singleton<NewTipView>.Instance; }
    }

    public void ShowTip(TipType type, string title, string content, Action ok = null, Action cancel = null, string okText = null, string cancelText = null)
    {
        throw new NotImplementedException("#3");
    }

    public void ShowTip(TipType type, string title, string content, Action ok, Action cancel, int resType, int num)
    {
        throw new NotImplementedException("#3");
    }

    public void CloseBtnEvent(Action call)
    {
        throw new NotImplementedException("#3");
    }
}
