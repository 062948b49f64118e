/*
 * Shows an element's next level, and either starts its upgrade or, while one runs, finishes it for
 * diamonds. Refresh(info) must run before a click, because OnClick reads the info it stores.
 * Refresh looks up the next level's row and shows one of three states: upgrading (diamond cost and
 * time left), at the top level (no next row, button hidden) or ready (gold cost and duration).
 * Both requests close the panel in their callback.
 */
using UnityEngine;

/// <summary>
/// The upgrade of an element: the next level's cost in gold and its time, and the upgrade; while an
/// upgrade runs, finishing it now for diamonds.
/// </summary>
public class NewUpgradeView : APanelBase
{
    private ElementDataInfo info;
    private UILabel Label_Name;
    private UILabel Label_Cost;
    private UILabel Label_Time;
    private GameObject Button_Upgrade;
    private UILabel Label_Upgrade;
    private GameObject Button_Close;

    public NewUpgradeView()
    {
        isFilm = true;
    }

    public static NewUpgradeView Instance
    {
        get { return Singleton<NewUpgradeView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        Label_Name = GetComponent<UILabel>("Label_Name");
        Label_Cost = GetComponent<UILabel>("Label_Cost");
        Label_Time = GetComponent<UILabel>("Label_Time");
        Button_Upgrade = UIUtility.BindClickEvent(Trans, "Button_Upgrade", OnClick);
        Label_Upgrade = UIUtility.GetComponent<UILabel>(Button_Upgrade.transform, "Label");
        Button_Close = UIUtility.BindClickEvent(Trans, "Button_Close", OnClick);
    }

    /// <summary>Diamonds that finish a running upgrade now: one a minute left, at least one.</summary>
    public static int FinishCost(ElementDataInfo e)
    {
        // The time left is divided by 60000 and rounded up, with 1 as the floor. For example,
        // 90000 gives ceil(1.5) = 2, while 0 or a negative value gives 1.
        return Mathf.Max(1, Mathf.CeilToInt(TimeUtility.SrvTimeLastToLong(e.upgradeEndTime) / 60000f));
    }

    public void Refresh(ElementDataInfo info)
    {
        this.info = info;
        TElementLevel next = Singleton<TElementLevelManager>.Instance.GetLevel(info.Table.ID, info.Level + 1);
        UIUtility.Safe_NGUI(ref Label_Name, StrUtil.GetText("{0} 等级{1}", StrUtil.GetText(info.Name), info.Level + 1));
        // Checked before next == null, so a running upgrade shows the speed-up text. If there is
        // no next row, the last line still hides the button.
        if (info.IsUpgrade)
        {
            UIUtility.Safe_NGUI(ref Label_Cost, StrUtil.GetText("钻石:{0}", FinishCost(info)));
            UIUtility.Safe_NGUI(ref Label_Time, TimeUtility.EndTimeToDHMS(info.upgradeEndTime));
            UIUtility.Safe_NGUI(ref Label_Upgrade, StrUtil.GetText("加速"));
        }
        else if (next == null)
        {
            // Label_Upgrade keeps its old text here, since the button is hidden below.
            UIUtility.Safe_NGUI(ref Label_Cost, StrUtil.GetText("已满级"));
            UIUtility.Safe_NGUI(ref Label_Time, string.Empty);
        }
        else
        {
            UIUtility.Safe_NGUI(ref Label_Cost, StrUtil.GetText("金币:{0}", next.upgradeCost));
            UIUtility.Safe_NGUI(ref Label_Time, TimeUtility.SecondIntToDateStr(next.upgradeTime));
            UIUtility.Safe_NGUI(ref Label_Upgrade, StrUtil.GetText("升级"));
        }
        Button_Upgrade.SetActive(next != null);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
        if (obj.Equals(Button_Upgrade))
        {
            if (info.IsUpgrade)
                Singleton<NetMsgControl>.Instance.RequestAccelerateUpgradeElement(info.OnlyId, info.Level == 0 ? 1 : 2, (int)AccelerateType.DiamondFinish, CloseUI, null);
            else
                Singleton<NetMsgControl>.Instance.RequestUpgradeElement(info.OnlyId, CloseUI);
        }
        else
            CloseUI();
    }
}
