using System;
using System.Collections.Generic;

/// <summary>The panel of a replay; status 1 replays an own attack, 2 a defence.</summary>
public class NewReplayView : APanelBase
{
    public static NewReplayView Instance
    {
        get { return Singleton<NewReplayView>.Instance; }
    }

    public static int status;

    private UIAnchor rightAnchor;

    public override void Init()
    {
        base.Init();
        rightAnchor = GetComponent<UIAnchor>("Right");
    }

    /// <summary>Shifts the right panel off a notch on the devices listed for it.</summary>
    public void RefreshAnchor()
    {
        if (!IsOpen || rightAnchor == null || !Singleton<AnchorMgr>.Instance.NeedSetAnchor)
            return;
        rightAnchor.pixelOffset.Set(Singleton<AnchorMgr>.Instance.IsScapeRight ? -75 : 0, 0);
        rightAnchor.enabled = true;
    }
}
