/*
 * Asks the player to confirm reporting the player in PlayerModel.PlayerInfo, reading the name when
 * the panel refreshes.
 */
using UnityEngine;

/// <summary>Reporting the player whose battle is shown: OK sends the report, cancel closes.</summary>
public class ReportView : APanelBase
{
    private UILabel Label_Content;
    private GameObject Button_Ok;
    private GameObject Button_Cancel;

    public ReportView()
    {
        isFilm = true;
    }

    public override void Init()
    {
        base.Init();
        Label_Content = GetComponent<UILabel>("Label_Content");
        Button_Ok = UIUtility.BindClickEvent(Trans, "Button_Ok", OnClick);
        Button_Cancel = UIUtility.BindClickEvent(Trans, "Button_Cancel", OnClick);
    }

    public override void Refresh()
    {
        base.Refresh();
        UIUtility.Safe_NGUI(ref Label_Content, StrUtil.GetText("确定举报玩家{0}吗？", Singleton<PlayerModel>.Instance.PlayerInfo.name));
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
        // The panel closes before anything else, so both buttons close it. Only OK then sends the
        // report with Report.ReportType and PlayerInfo's uid, read at click time.
        CloseUI();
        if (obj.Equals(Button_Ok))
            Singleton<NetMsgControl>.Instance.RequestReport(Report.ReportType, Singleton<PlayerModel>.Instance.PlayerInfo.uid, () => DebugManager.AlertMsg(StrUtil.GetText("举报成功"), true));
    }
}
