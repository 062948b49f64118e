/*
 * Shows two grids of battle logs from the static logs message, which network replies fill. Refresh
 * either shows what is already there or requests fresh logs and shows them on reply, and Update
 * forwards each frame to the active items.
 */
using UnityEngine;

/// <summary>
/// The battle logs: the defences (replay, counterattack) and the attacks (replay). Opened as
/// LogView it asks for the player's own logs; as TestOtherLogs it shows the logs RequestTestLog got.
/// </summary>
public class LogView : APanelBase
{
    /// <summary>
    /// Shared by both panel names; whichever request ran last decides what is shown.
    /// </summary>
    public static GC_Log_Msg logs = new GC_Log_Msg();
    private UIGridGroup<TestDefendLogItemUI> defends;
    private UIGridGroup<TestAttackLogItemUI> attacks;
    private GameObject Button_Close;

    public LogView()
    {
        isFilm = true;
    }

    public static LogView Instance
    {
        get { return Singleton<LogView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        defends = new UIGridGroup<TestDefendLogItemUI>();
        defends.setObj(Control("Grid_Defend"));
        attacks = new UIGridGroup<TestAttackLogItemUI>();
        attacks.setObj(Control("Grid_Attack"));
        Button_Close = UIUtility.BindClickEvent(Trans, "Button_Close", OnClick);
    }

    public override void Refresh()
    {
        base.Refresh();
        // The other-player panel does not ask the server; it relies on logs being filled
        // beforehand.
        if (UIName == UIPanelName.TestOtherLogs)
            Show();
        else
            Singleton<NetMsgControl>.Instance.RequestLogs(Show);
    }

    private void Show()
    {
        defends.DefaultRefresh(logs.defends);
        attacks.DefaultRefresh(logs.attacks);
    }

    public override void Update()
    {
        base.Update();
        // Inactive items are skipped.
        foreach (TestDefendLogItemUI item in defends.CurList)
            if (item.IsActive)
                item.Update();
        foreach (TestAttackLogItemUI item in attacks.CurList)
            if (item.IsActive)
                item.Update();
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // Other clicks reach only the base handler.
        if (obj.Equals(Button_Close))
            CloseUI();
    }
}
