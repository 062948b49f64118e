/*
 * Runs the panel for watching a saved solution play back. Init caches its buttons, labels, head
 * texture and right-side anchor, and adds four currency items; AddEventListener and
 * RemoveEventListener bind and unbind their clicks. ShowUI clears the SolutionMode entry and
 * control flags and sets up the report button. Refresh then resets the step counter and fills in
 * opponent info and the head image from the static FromTo, UserName and ID. OnClick changes
 * playback through SolutionMode and Time.timeScale. Return, replay and pause are queued on
 * SolutionMode.instant.commad, while play and report act at once.
 */
using UnityEngine;
using System;
/// <summary>
/// class <c>NewSolutionView</c>
/// 解决方案回看
/// </summary>
public class NewSolutionView : APanelBase
{
    public NewSolutionView()
    {
        isCommon = true;
    }

    public static NewSolutionView Instance
    {
        get
        {
            return Singleton<NewSolutionView>.Instance;
        }
    }

    GameObject Return_Btn;
    GameObject Replay_Btn;
    GameObject Pause_Btn;
    GameObject Play_Btn;
    /// <summary>
    /// Read by ShowUI, Refresh, EnemyInfoShow and the return command. With 1, the opponent bar is
    /// hidden, the player's own head is loaded and return goes to edit mode. With 2 and a PVP
    /// attack, the report button shows and the PlayerModel head is loaded. Any other value gets no
    /// head image, and return goes home.
    /// </summary>
    public static int FromTo { get; set; }

    UILabel SpeedLabel;
    GameObject ReportBtn;
    /// <summary>
    /// 猫行动了多少步了
    /// </summary>
    public UILabel CatStep;
    UILabel matcherNameLabel;
    UILabel matcherIdLabel;
    GameObject EnemyBttomBar;
    UITexture head;
    /// <summary>
    /// Copied into the opponent labels by EnemyInfoShow only when FromTo is not 1.
    /// </summary>
    public static string UserName { get; set; }
    public static string ID { get; set; }

    UILabel lb_return;
    UILabel lb_replay;
    UILabel lb_stop;
    UILabel lb_step;
    UILabel lb_report;

    //- 右边栏 适配
    private UIAnchor rightAnchor;
    /// <summary>
    /// The button lookups must come before the label lookups below, because each label is searched
    /// for under its button's transform.
    /// </summary>
    public override void Init()
    {
        base.Init();
        Return_Btn = UIUtility.Control("ReturnBtn",m_gameobj);
        Replay_Btn = UIUtility.Control("RestartBtn",m_gameobj);
        Pause_Btn = UIUtility.Control("NextStepBtn",m_gameobj);
        Play_Btn = UIUtility.Control("PlayBtn",m_gameobj);
        ReportBtn = UIUtility.BindClickEvent(Trans, "ReportBtn", OnClick);
        SpeedLabel = UIUtility.GetComponent<UILabel>(Trans, "PlaySpeed");
        CatStep = UIUtility.GetComponent<UILabel>(Trans, "StepLabel");
        EnemyBttomBar = base.Control("EnemyBttomBar");
        matcherNameLabel = UIUtility.GetComponent<UILabel>(Trans, "EnemyNameLabel");
        matcherIdLabel = UIUtility.GetComponent<UILabel>(Trans, "EnemyIDLabel");
        head = UIUtility.GetComponent<UITexture>(Trans, "Head");

        // Adds one account item each for Diamond, GrowGold, Stone and SystemGold, built on this
        // panel's GameObject; accountGroup's listeners are bound and unbound with the panel's own.
        accountGroup.AddAccounts(AccountType.Diamond, AccountBaseGroup.CreateAccountItem(AccountType.Diamond, m_gameobj));
        accountGroup.AddAccounts(AccountType.GrowGold,AccountBaseGroup.CreateAccountItem(AccountType.GrowGold, m_gameobj));
        accountGroup.AddAccounts(AccountType.Stone, AccountBaseGroup.CreateAccountItem(AccountType.Stone, m_gameobj));
        accountGroup.AddAccounts(AccountType.SystemGold, AccountBaseGroup.CreateAccountItem(AccountType.SystemGold, m_gameobj));

        lb_return = UIUtility.GetComponent<UILabel>(Return_Btn.transform, "Label");
        lb_replay = UIUtility.GetComponent<UILabel>(Replay_Btn.transform, "Label");
        lb_stop = UIUtility.GetComponent<UILabel>(Pause_Btn.transform, "Label");
        lb_step = UIUtility.GetComponent<UILabel>(CatStep.transform, "Label_Step");
        lb_report = UIUtility.GetComponent<UILabel>(ReportBtn.transform, "Label");

        rightAnchor = UIUtility.GetComponent<UIAnchor>(this.Trans, "Right");
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Return_Btn, OnClick);
        UIUtility.BindClickEvent(Replay_Btn, OnClick);
        UIUtility.BindClickEvent(Pause_Btn, OnClick);
        UIUtility.BindClickEvent(Play_Btn, OnClick);
        accountGroup.AddEventListener();
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Return_Btn);
        UIUtility.RemoveClickEvent(Replay_Btn);
        UIUtility.RemoveClickEvent(Pause_Btn);
        UIUtility.RemoveClickEvent(Play_Btn);
        accountGroup.RemoveEventListener();
    }

    /// <summary>
    /// Does nothing unless the panel is open, the Right anchor was found and AnchorMgr reports that
    /// anchors need setting. Only then is the anchor shifted and enabled.
    /// </summary>
    public void RefreshAnchor()
    {
        if (!this.IsOpen)
        {
            return;
        }

        if (this.rightAnchor == null)
        {
            return;
        }

        if (!Singleton<AnchorMgr>.Instance.NeedSetAnchor)
        {
            return;
        }
        // For example, when IsScapeRight is true the right column moves 75 pixels left (offset
        // -75, 0); otherwise it keeps a zero offset.
        int rigthOffset = Singleton<AnchorMgr>.Instance.IsScapeRight ? -75 : 0;
        this.rightAnchor.pixelOffset.Set(rigthOffset, 0);
        this.rightAnchor.enabled = true;

    }


    void EnemyInfoShow()
    {
        // Resets the step counter shown in CatStep and redraws the danger points of the current
        // mode before the label reads "开始" again.
        DataManager.instant.ToZeroStep(CatStep);
        ModeManager.instant.currentMode.ShowDangerPoints();
        SpeedLabel.text = StrUtil.GetText("开始");
        // The opponent bar is the parent of the name label. It is hidden for FromTo 1 and
        // otherwise shown only for PVP, though the name and ID are written either way.
        if (FromTo == 1)
        {
            matcherNameLabel.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            matcherNameLabel.transform.parent.gameObject.SetActive(
                AttackMode.attackType == AttackType1.PVP);
            matcherNameLabel.text = UserName;
            matcherIdLabel.text = ID;
        }

    }


    public override void ShowUI(string uiName, bool isPlayTween = true)
    {
        base.ShowUI(uiName, isPlayTween);
        // Anchor refresh runs after base.ShowUI, since RefreshAnchor returns early while IsOpen is
        // false.
        RefreshAnchor();
        //activeway刷新时自动进入战斗
        SolutionMode.instant.isEnter = false;
        m_gameobj.SetActive(true);
        // Player input is blocked on open; isEnter is set back to true only by the play button.
        SolutionMode.instant.canControl = false;
        // The report button is visible only for a PVP attack opened with FromTo 2.
        ReportBtn.SetActive(AttackMode.attackType == AttackType1.PVP && FromTo == 2);

    }

    public override void Refresh()
    {
        base.Refresh();
        EnemyInfoShow();
        // The head image comes from the local user for FromTo 1 and from PlayerModel for a PVP
        // view with FromTo 2; otherwise it keeps whatever texture it already had.
        if (FromTo == 1)
            Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref head, Singleton<UserModel>.Instance.UserInfo.image, Singleton<UserModel>.Instance.UserInfo.uid);
        else if (FromTo == 2 && AttackMode.attackType == AttackType1.PVP)
            Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref head, Singleton<PlayerModel>.Instance.PlayerInfo.image, Singleton<PlayerModel>.Instance.PlayerInfo.uid);

        RefreshLabel();
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (obj.Equals(Return_Btn))
        {

            // Return runs as a queued command rather than at once. It stops playback, restores
            // normal speed and then leaves to edit mode (FromTo 1) or to home mode.
            SolutionMode.instant.commad.AddCommand(() =>
            {
                SolutionMode.instant.isPause = true;
                Time.timeScale = 1;
                SpeedLabel.text = StrUtil.GetText("开始");
                if (FromTo == 1)
                {
                    DataManager.instant.TransformMode(TransformModeType.ToEditMode);
                    return;
                }
                NewEditView.CheckBack = -1;
                DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
            });
        }
        else if (obj.Equals(Play_Btn))
        {
            // Starting or changing speed hides every unit's level tag; the pause command shows
            // them again.
            foreach (Units u in DataManager.instant.currentUnitsData.Keys)
            {
                if (u.LevelTag != null)
                    u.LevelTag.Pos.SetActive(false);
            }


            SolutionMode.instant.isEnter = true;
            // Cases are checked in order. A paused replay resumes at 1x, and a replay waiting for
            // a decision moves on to waitOrder at 1x. Otherwise each press cycles the speed 1x →
            // 2x → 4x → 1x. Any timeScale other than 1, 2 or 4 leaves the speed unchanged.
            if (SolutionMode.instant.pause)
            {

                SolutionMode.instant.targetState = SolutionModeState.waitOrder;
                SolutionMode.instant.pause = false;
                Time.timeScale = 1;
                SpeedLabel.text = StrUtil.GetText("{0}倍速",1);
                return;
            }
            else if (SolutionMode.instant.targetState == SolutionModeState.waitDecision)
            {

                SolutionMode.instant.targetState = SolutionModeState.waitOrder;
                Time.timeScale = 1;
                SpeedLabel.text = StrUtil.GetText("{0}倍速",1);
            }
            else if (Time.timeScale == 1)
            {

                Time.timeScale = 2;
                SpeedLabel.text = StrUtil.GetText("{0}倍速",2);
            }
            else if (Time.timeScale == 2)
            {

                Time.timeScale = 4;
                SpeedLabel.text = StrUtil.GetText("{0}倍速",4);
            }
            else if (Time.timeScale == 4)
            {

                Time.timeScale = 1;
                SpeedLabel.text = StrUtil.GetText("{0}倍速",1);
            }
        }
        else if (obj.Equals(Replay_Btn))
        {
            // Replay is queued and restarts by switching to the watch-result mode at normal speed.
            SolutionMode.instant.commad.AddCommand(() =>
            {
                Time.timeScale = 1;
                SpeedLabel.text = StrUtil.GetText("开始");
                DataManager.instant.TransformMode(TransformModeType.ToWatchResulut);
            });
        }
        else if (obj.Equals(ReportBtn))
        {
            // Report type 1 is set before the report panel opens.
            Report.ReportType = 1;
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ReportView);
        }
        else
        {
            //暂停的时候显示按钮
            SolutionMode.instant.commad.AddCommand(() =>
            {
                // Reached by the pause button and by any other clicked object not matched above.
                // Level tags are shown for every unit except those whose data type lies between
                // 401 and 499.
                foreach (Units U in DataManager.instant.currentUnitsData.Keys)
                {
                    if (!(DataManager.instant.currentUnitsData[U].type > 400 && DataManager.instant.currentUnitsData[U].type < 500))
                    {
                        if (U.LevelTag != null)
                            U.LevelTag.Pos.SetActive(true);
                    }
                }
                // This pause flag is what the play branch checks first to resume at 1x.
                SolutionMode.instant.pause = true;
                Time.timeScale = 1;
                SpeedLabel.text = StrUtil.GetText("继续");
            });
        }
    }

    /// <summary>
    /// Re-reads each button caption through StrUtil.GetText so the labels follow the current
    /// language; Refresh calls this last.
    /// </summary>
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_return, StrUtil.GetText("返回"));
        UIUtility.Safe_NGUI(ref lb_replay, StrUtil.GetText("重播"));
        UIUtility.Safe_NGUI(ref lb_stop, StrUtil.GetText("暂停"));
        UIUtility.Safe_NGUI(ref lb_step, StrUtil.GetText("步数"));
        UIUtility.Safe_NGUI(ref lb_report, StrUtil.GetText("举报"));
    }
}
