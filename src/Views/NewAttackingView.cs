/*
 * The in-battle panel: it reads the current mode from ModeManager to label itself and count the
 * steps, and its leave button either returns a layout check to editing or leaves the attack.
 */
using UnityEngine;

/// <summary>The panel of a running attack or layout check: the opponent, the moves made, and leaving.</summary>
public class NewAttackingView : APanelBase
{
    private UIAnchor rightAnchor;
    private UILabel Label_Name;
    private UILabel Label_Step;
    private GameObject Button_Leave;

    public static NewAttackingView Instance
    {
        get { return Singleton<NewAttackingView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        rightAnchor = GetComponent<UIAnchor>("Right");
        Label_Name = GetComponent<UILabel>("Label_Name");
        Label_Step = GetComponent<UILabel>("Label_Step");
        Button_Leave = UIUtility.BindClickEvent(Trans, "Button_Leave", OnClick);
    }

    public override void Refresh()
    {
        base.Refresh();
        RefreshAnchor();
        RefreshLabel();
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        bool check = ModeManager.instant.currentMode is CheckMode;
        // In check mode the title is the layout-check text; otherwise the player's own name.
        UIUtility.Safe_NGUI(ref Label_Name, check ? StrUtil.GetText("验证布局") : Singleton<PlayerModel>.Instance.PlayerInfo.name);
        // The step count is only as current as the last RefreshLabel call.
        UIUtility.Safe_NGUI(ref Label_Step, StrUtil.GetText("步数:{0}", ModeManager.instant.currentMode.steps.Count));
    }

    /// <summary>Shifts the right panel off a notch on the devices listed for it.</summary>
    public void RefreshAnchor()
    {
        // Does nothing while closed or when AnchorMgr reports no adjustment is needed.
        if (!IsOpen || rightAnchor == null || !Singleton<AnchorMgr>.Instance.NeedSetAnchor)
            return;
        // Example: a right-side notch moves the panel 75 pixels left; otherwise the offset is 0.
        rightAnchor.pixelOffset.Set(Singleton<AnchorMgr>.Instance.IsScapeRight ? -75 : 0, 0);
        rightAnchor.enabled = true;
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick() || !obj.Equals(Button_Leave))
            return;
        if (ModeManager.instant.currentMode is CheckMode)
            CheckMode.BackToEdit();
        else
            AttackMode.instant.Leave();
    }
}
