using System;
using System.Collections.Generic;

/// <summary>The attack panel.</summary>
public class NewAttackView : APanelBase
{
    public static NewAttackView Instance
    {
        get { return Singleton<NewAttackView>.Instance; }
    }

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
