using UnityEngine;

/// <summary>The panel of a replay; status 1 replays an own attack, 2 a defence.</summary>
public class NewReplayView : APanelBase
{
    public static int status;
    private UIAnchor rightAnchor;
    private UILabel Label_Title;
    private UILabel Label_End;
    private GameObject Button_Return;

    public static NewReplayView Instance
    {
        get { return Singleton<NewReplayView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        rightAnchor = GetComponent<UIAnchor>("Right");
        Label_Title = GetComponent<UILabel>("Label_Title");
        Label_End = GetComponent<UILabel>("Label_End");
        Button_Return = UIUtility.BindClickEvent(Trans, "Button_Return", OnClick);
    }

    public override void Refresh()
    {
        base.Refresh();
        RefreshAnchor();
        UIUtility.Safe_NGUI(ref Label_Title, StrUtil.GetText(status == 1 ? "进攻回放" : "防守回放"));
        Label_End.gameObject.SetActive(false);
    }

    /// <summary>The replay has played its moves to the end of the battle.</summary>
    public void ShowEnd(bool success)
    {
        Label_End.gameObject.SetActive(true);
        UIUtility.Safe_NGUI(ref Label_End, StrUtil.GetText(success ? "猫偷到了宝箱" : "猫没有偷到宝箱"));
    }

    /// <summary>Shifts the right panel off a notch on the devices listed for it.</summary>
    public void RefreshAnchor()
    {
        if (!IsOpen || rightAnchor == null || !Singleton<AnchorMgr>.Instance.NeedSetAnchor)
            return;
        rightAnchor.pixelOffset.Set(Singleton<AnchorMgr>.Instance.IsScapeRight ? -75 : 0, 0);
        rightAnchor.enabled = true;
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (CanClick() && obj.Equals(Button_Return))
            DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
    }
}
