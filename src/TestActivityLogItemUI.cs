/*
 * Renders one row of a battle log list from a DefenseRecordInfo and turns its buttons into replay
 * or counterattack requests. The base item finds its labels and star grid by child name in setObj,
 * fills the shared fields in Refresh and rewrites the elapsed time on every Update. The defense
 * and attack subclasses call the base first, then overwrite or add their own labels and icons.
 * setObj must run before Refresh, and Refresh before Update, because Update reads the stored
 * record. Clicks from every button reach the most derived OnClick, which checks which object was
 * pressed.
 */
using UnityEngine;
public class TestLogItemUI : AItemBase
{
    UITexture head;
    protected UILabel Label_Cup;
    protected UILabel Label_Name;
    protected UILabel Label_Time;
    protected UILabel Label_Id;
    protected UILabel Label_LostGold;
    protected UILabel Label_GetStone;
    protected UILabel Label_GetCup;
    protected UILabel Label_GetDiamond;
    protected UILabel Label_DeadCount;
    protected StarItem Item_Star;
    protected GameObject Button_Replay;

    protected GameObject FriendIcon;
    /// <summary>
    /// Record last passed to Refresh; Update and the click handlers read it, so it must be set
    /// before either runs.
    /// </summary>
    protected DefenseRecordInfo _info;
    /// <summary>
    /// Resolves each widget by the exact child name given here, so these strings must match the
    /// prefab hierarchy; Item_Star is a nested item bound to the Grid_Star child.
    /// </summary>
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        head = UIUtility.GetComponent<UITexture>(Trans, "Head");
        Label_Cup = UIUtility.GetComponent<UILabel>(Trans, "Label_Cup");
        Label_Name = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        Label_Time = UIUtility.GetComponent<UILabel>(Trans, "Label_Time");
        Label_Id = UIUtility.GetComponent<UILabel>(Trans, "Label_Id");
        Label_LostGold = UIUtility.GetComponent<UILabel>(Trans, "Label_LostGold");
        Label_GetStone = UIUtility.GetComponent<UILabel>(Trans, "Label_GetStone");
        Label_GetCup = UIUtility.GetComponent<UILabel>(Trans, "Label_GetCup");
        Label_GetDiamond = UIUtility.GetComponent<UILabel>(Trans, "Label_GetDiamond");
        Label_DeadCount = UIUtility.GetComponent<UILabel>(Trans, "Label_DeadCount");
        FriendIcon = UIUtility.Control("FriendIcon", m_gameobj);
        Button_Replay = UIUtility.Control("Button_Replay", m_gameobj);
        Item_Star = new StarItem();
        Item_Star.setObj(UIUtility.Control("Grid_Star", m_gameobj));
    }
    public override void AddEventListener() {
        base.AddEventListener();
        // OnClick is virtual, so the replay button reaches the subclass override, which compares
        // the clicked object against Button_Replay.
        UIUtility.BindClickEvent(Button_Replay, OnClick);
    }
    public override void RemoveEventListener()
    {
        
    }

    /// <summary>
    /// data must be a DefenseRecordInfo: otherwise the as-cast gives null and the next lines
    /// dereference it. The gold, stone and cup labels are left for the subclasses to fill.
    /// </summary>
    public override void Refresh<T>(T data)
    {
        base.Refresh(data);
        _info = data as DefenseRecordInfo;
        Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref head, _info.image, _info.uid);
        UIUtility.Safe_NGUI(ref Label_Cup, _info.tmpcup);
        UIUtility.Safe_NGUI(ref Label_Name, _info.name);
        // Elapsed time since battleTime with a suffix appended; Update rewrites this same label so
        // the count keeps moving.
        UIUtility.Safe_NGUI(ref Label_Time, TimeUtility.LastTimeToDHMS(_info.battleTime) + "前");
        UIUtility.Safe_NGUI(ref Label_Id, _info.uid);
        UIUtility.Safe_NGUI(ref Label_GetDiamond, _info.diamond);
        UIUtility.Safe_NGUI(ref Label_DeadCount, _info.deathTimes);
        // Passes _info.start to the star grid; the attack row also feeds the same value to its
        // remark lookup.
        Item_Star.Refrush(_info.start);
    }
    public override void Update()
    {
        base.Update();
        // Same text as in Refresh, recomputed on each update so the elapsed time stays current;
        // throws if Refresh has not yet set _info.
        UIUtility.Safe_NGUI(ref Label_Time, TimeUtility.LastTimeToDHMS(_info.battleTime) + "前");

    }
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
    }
  
}
/// <summary>
/// Defense log row: adds a counterattack button, one of three content labels and a shield icon,
/// each chosen from the record's flags.
/// </summary>
public class TestDefendLogItemUI:TestLogItemUI {
    GameObject Button_BackAttack;
    GameObject ShieldIcon;
    UILabel content1;
    UILabel content2;
    UILabel content3;
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        // BindClickEvent also returns the found object, kept so OnClick can tell this button apart
        // from Button_Replay.
        Button_BackAttack = UIUtility.BindClickEvent(Trans, "Button_BackAttack", OnClick);
        ShieldIcon = UIUtility.Control("ShieldIcon", m_gameobj);
        content1 = UIUtility.GetComponent<UILabel>(Trans, "Content1");
        content2 = UIUtility.GetComponent<UILabel>(Trans, "Content2");
        content3 = UIUtility.GetComponent<UILabel>(Trans, "Content3");
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (obj.Equals(Button_BackAttack))
        {
            // On a successful search, the callback marks the next attack as a counterattack,
            // closes the log panel and switches into normal attack mode.
            Singleton<NetMsgControl>.Instance.RequestSearchOpponent(2, _info.id, delegate
               {
                   Singleton<PlayerModel>.Instance.Attack_Type = AttackType.BackAttack;
                   Singleton<UIMgr>.Instance.CloseUI(UIPanelName.LogView);
                   DataManager.instant.TransformMode(TransformModeType.ToNormalAttackMode);
               },null,true);
        }
        if (obj.Equals(Button_Replay)) {
            Singleton<NetMsgControl>.Instance.RequestOther(_info.id, delegate {
                ReplayMode.createBold = true;
                ReplayMode.catEat = false;
                // Set to 2 here and to 1 in the attack row's replay handler, before the switch to
                // replay mode.
                NewReplayView.status = 2;
                Singleton<UIMgr>.Instance.CloseUI(UIPanelName.LogView);
                DataManager.instant.TransformMode(TransformModeType.ToReplayMode);
            });
        }
    }

    public override void Refresh<T>(T data)
    {
        // Base Refresh runs first, so the label writes below replace its raw diamond value.
        base.Refresh(data);
        _info = data as DefenseRecordInfo;
        // canCounterattack picks at most one visible element: 0 shows the button, and 1 to 3 each
        // show their content label. For example, 2 hides the button and shows only Content2; any
        // other value shows none of them.
        Button_BackAttack.SetActive(_info.canCounterattack == 0);
        content1.gameObject.SetActive(_info.canCounterattack == 1);
        content2.gameObject.SetActive(_info.canCounterattack == 2);
        content3.gameObject.SetActive(_info.canCounterattack == 3);
        // Absolute values, so a stored gold of -1200 is shown as 1200.
        UIUtility.Safe_NGUI(ref Label_LostGold, Mathf.Abs(_info.gold));
        UIUtility.Safe_NGUI(ref Label_GetStone, Mathf.Abs(_info.stone));
        UIUtility.Safe_NGUI(ref Label_GetDiamond, Mathf.Abs(_info.diamond));
        UIUtility.Safe_NGUI(ref Label_GetCup, _info.cup);
        // All three status markers are hidden first so nothing from an earlier Refresh stays
        // visible. The switch then shows at most one: status 0 shows lost gold, 1 the shield, 2
        // the friend icon, and any other value none.
        ShieldIcon.SetActive(false);
        FriendIcon.SetActive(false);
        Label_LostGold.gameObject.SetActive(false);
        switch (_info.status) {
            case 0:
                Label_LostGold.gameObject.SetActive(true);
                break;
            case 1:
                ShieldIcon.SetActive(true);
                break;
            case 2:
                FriendIcon.SetActive(true);
                break;
        }
    }

}

/// <summary>
/// Attack log row: adds a remark text derived from the star value and never uses a shield icon.
/// </summary>
public class TestAttackLogItemUI : TestLogItemUI {
    UILabel Label_Remark;
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_Remark = UIUtility.GetComponent<UILabel>(Trans, "Label_Remark");
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);
        _info = data as DefenseRecordInfo;
        // Remark comes from CityInterface for the same star value that the star grid shows.
        string remark  = CityInterface.GetStarRemark(_info.start);
        UIUtility.Safe_NGUI(ref Label_Remark, remark);
        UIUtility.Safe_NGUI(ref Label_LostGold, Mathf.Abs(_info.gold));
        UIUtility.Safe_NGUI(ref Label_GetStone, Mathf.Abs(_info.stone));
        UIUtility.Safe_NGUI(ref Label_GetCup, _info.cup);
        // Status 0 shows the gold label and 2 the friend icon; status 1 and any other value leave
        // both hidden.
        Label_LostGold.gameObject.SetActive(false);
        FriendIcon.SetActive(false);
        switch (_info.status)
        {
            case 0:
                Label_LostGold.gameObject.SetActive(true);
                break;
            case 2:
                FriendIcon.SetActive(true);
                break;
        }
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (obj.Equals(Button_Replay))
        {
            Singleton<NetMsgControl>.Instance.RequestOther(_info.id, delegate
            {
                ReplayMode.createBold = true;
                ReplayMode.catEat = false;
                // Attack replays set 1 where the defense row sets 2.
                NewReplayView.status = 1;
                Singleton<UIMgr>.Instance.CloseUI(UIPanelName.LogView);
                DataManager.instant.TransformMode(TransformModeType.ToReplayMode);
            });
        }
    }
}
