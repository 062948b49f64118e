/*
 * Drives the loading screen between login and entering the game, moving an NGUI slider and two
 * labels. PlayGame is a step-by-step coroutine: each step starts a hot-fix, table load, login or
 * server request, then waits in Wait until that step's callback calls yieldWait(true) and the bar
 * has crept up to the step's target percentage. Update is what moves the bar, adding 0.6 to
 * Progress each frame until it passes tovalue. Update and LoginGameDefeated stop PlayGame by name
 * when the network flag drops, the disconnect view is open or login fails.
 */
using UnityEngine;
using System.Collections;
using System;
/// <summary>
/// 加载场景.
/// </summary>
public class WXLoading : MonoBehaviour
{
    UISlider slider;
    UILabel Label_slider;
    UILabel Label_load;
    bool isPlayGame = false;
    public string LocalID = string.Empty;
    public string LocalPwd = string.Empty;
    private void Awake()
    {
        slider = UIUtility.GetComponent<UISlider>(transform, "slider_loading");
        Label_slider = UIUtility.GetComponent<UILabel>(transform, "Label_slider");
        Label_load = UIUtility.GetComponent<UILabel>(transform, "Label_load");
        // Each slider change shows the percentage with no decimals, and every 15th change cycles
        // the trailing dots through 1, 2, 3 and back to 1.
        EventDelegate.Add(slider.onChange, () =>
        {
            UIUtility.Safe_NGUI(ref Label_slider, (slider.value * 100).ToString("F0") + "%");
            changeCount++;
            if (changeCount % 15 == 0)
            {
                changeCount = 0;
                dotCount++;
                if (dotCount > 3)
                {
                    dotCount = 1;
                }
                // While the hot-fix runs, Label_load shows the download size from PlayGame's
                // callback, so the dots must not overwrite it.
                if (!isHotFix)
                    UIUtility.Safe_NGUI(ref Label_load, StrUtil.GetText("加载中") + getDot(dotCount));
            }
        });
    }
    int changeCount = 0;
    int dotCount = 0;
    int HotFixSize = 0;
    /// <summary>
    /// 是否正在加载热更新
    /// </summary>
    bool isHotFix = false;
    /// <summary>
    /// Bar position from 0 up to just over 100; only Update raises it, and Wait and UpdateFile only
    /// read it.
    /// </summary>
    float Progress = 0.0f;
    /// <summary>
    /// Percentage the bar is moving towards; Update stops raising Progress once Progress is above
    /// it.
    /// </summary>
    int tovalue = 0;
    public bool BeginLoad = false;

    public void DoLoad()
    {
        if (!isHotFix)
        {
            Progress = 0.0f;
            tovalue = 0;
            slider.value = 0.0f;
            UIUtility.Safe_NGUI(ref Label_load, StrUtil.GetText("正在检查更新"));
            // Started by name so that StopCoroutine("PlayGame") in Update and LoginGameDefeated
            // can stop it.
            StartCoroutine("PlayGame");
        }
    }

    public void DoUpdateFile(double ToNum)
    {
        Progress = 0.0f;
        slider.value = 0.0f;
        // A fraction becomes a percentage, e.g. 0.42 gives 42; UpdateFile keeps waiting until this
        // reaches at least 50.
        tovalue = (int)(ToNum * 100);
        StartCoroutine("UpdateFile");
    }
    /// <summary>
    /// 取到之后，拿值
    /// </summary>
    /// <param name="ToNum"></param>
    public void DoUpValue(double ToNum)
    {
        // Any value of 1 or more is capped at 100 so the bar target never exceeds full.
        if (ToNum < 1)
            tovalue = (int)(ToNum * 100);
        else
            tovalue = 100;
    }
    private float timer = 2.0f;
    int timeflag = 0;
    public void Update()
    {
        timeflag++;
        // A dropped network flag, also set by the hot-fix error callback in PlayGame, stops the
        // loading sequence and shows the disconnect view instead.
        if (!LoginServerTest.Instance.HaveNetWork)
        {
            this.StopCoroutine("PlayGame");
            isHotFix = false;
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.DisConnectView, null, null);

            return;
        }
        if (DisConnectView.Instance.IsOpen)
        {
            this.StopCoroutine("PlayGame");
            isHotFix = false;
            return;
        }
        //如果目标值小于当前进度，不处理。
        if (tovalue < Progress) return;
        timeflag = 0;
        if (Progress > tovalue && tovalue > 0)
        {
            Progress = tovalue;
        }
        else
        {
            // Progress rises 0.6 per frame while it is at or below tovalue, so it can overshoot by
            // up to 0.6; going from 0 to 41 takes about 69 frames and stops near 41.4.
            Progress += 0.6f;
        }
    }
    /// <summary>
    /// Holds PlayGame until both the current step has signalled through yieldWait(true) and the bar
    /// has reached value, redrawing the slider each frame meanwhile.
    /// </summary>
    IEnumerator Wait(int value)
    {
        tovalue = value;
        yield return 0;
        while (!MoveNext || Progress < tovalue)
        {
            slider.Set(Progress / 100);
            yield return 0;
        }
        // Cleared only here, not on entry, so a callback that fires before this Wait starts is not
        // lost, and the next Wait again needs a fresh signal.
        MoveNext = false;
    }

    private bool MoveNext;
    private void yieldWait(bool next)
    {
        MoveNext = next;
    }

    /// <summary>
    /// Builds a string of num dots; zero or less gives an empty string.
    /// </summary>
    string getDot(int num)
    {
        string dot = string.Empty;
        for (int i = 0; i < num; i++)
        {
            dot += ".";
        }
        return dot;
    }
    IEnumerator UpdateFile()
    {
        // Keeps running until DoUpValue or DoUpdateFile has set a target of at least 50 and the
        // bar has reached it; only then does login continue.
        while (tovalue < 50 || Progress < tovalue)
        {
            slider.value = Progress / 100;
            yield return 0;
        }
        slider.value = Progress / 100;
        yield return 0;
        WXLoginView.Instance.GameLoginIn();
    }
    void LoginGameDefeated(EmErrorNotice notice, string str)
    {
        switch (notice)
        {
            case EmErrorNotice.LOGIN_Fix:
                DebugManager.AlertMsg("服务器正在维护中...", true);
                break;
            case EmErrorNotice.PLATFORM_BLACK:
                // The server text may carry a literal backslash-n, which is turned into a real
                // line break before display.
                if (!string.IsNullOrEmpty(str))
                    str = str.Replace("\\n", "\n");

                Singleton<UIMgr>.Instance.ShowReminderView(StrUtil.GetText("禁止登录"), string.IsNullOrEmpty(str) ? StrUtil.GetText("您的帐号存在违规行为，帐号已禁止登录游戏") : StrUtil.GetText(str), ReminderView.ButtonLayoutMode.One, delegate
                {
                    //返回登录界面
                    GameManager.instance.InitAll();
                });
                break;
            case EmErrorNotice.PLATFORM_WHITE:
                Singleton<UIMgr>.Instance.ShowReminderView(StrUtil.GetText("登录提示"), StrUtil.GetText("当前游戏服务器正在维护中，请稍后再试。"), ReminderView.ButtonLayoutMode.One, delegate
                {
                    //返回登录界面
                    GameManager.instance.InitAll();
                });
                break;
            default:
                DebugManager.AlertMsg("登录游戏失败",true);
                break;
        }
        // Stopping PlayGame here leaves its pending Wait(51) unfinished, so the sequence does not
        // go on after a failed login.
        isHotFix = false;
        this.StopCoroutine("PlayGame");
    }

    IEnumerator PlayGame()
    {
         // A small nonzero target lets the bar start moving before the hot-fix reports any
         // progress.
         tovalue = 1;

        HotFixSize = 0;
        // 销毁所有表格啊
        TableParser.ClearTabel();
        // Set before Launch so the slider handler leaves the download-size text alone until the
        // hot-fix finishes.
        isHotFix = true;

        MonoSingleton<FileHotFix>.Instance.Launch(LoginServerTest.resouceServer, (x, y) =>
        {
            // x is scaled to at most about 10 percent of the bar, e.g. x = 0.55 gives 5; a result
            // of 0 keeps the current target.
            tovalue = (int)(x * 10) > 0 ? (int)(x * 10) : tovalue;
            if (x >=0.99)
            {
              Debug.Log("hotfix is done");
                UIUtility.Safe_NGUI(ref Label_load, StrUtil.GetText("加载中") + getDot(dotCount));
                // Releases Wait(tovalue) below; the y values are not added for this final
                // callback.
                yieldWait(true);
                return;
            }
            HotFixSize += y;
            UIUtility.Safe_NGUI(ref Label_load, StrUtil.GetText("已下载:{0}/{1}", FileService.CountSize(HotFixSize), MonoSingleton<FileHotFix>.Instance.HotFixFileSize));
        }, delegate
        {
            DebugManager.AlertMsg("下载错误!");
            LoginServerTest.Instance.HaveNetWork = false;
        });
        // Waits at whatever target the hot-fix callback has set by now, and needs the x >= 0.99
        // signal to go on.
        yield return StartCoroutine(Wait(tovalue));
        isHotFix = false;

        yield return StartCoroutine(MonoSingleton<FileHotFix>.Instance.AnalysisFile());
        // 马上加载这个表格啊。
        yield return StartCoroutine(TableParser.LoadAllTableBySandBox());
        // Table loading has no callback, so the signal is given at once and this step only waits
        // for the bar to reach 41.
        yieldWait(true);
        yield return StartCoroutine(Wait(41));
        if (MonoSingleton<GooglePlayCtr>.Instance!=null && Singleton<PayModel>.Instance.HavaGooglePay())
        {
            MonoSingleton<GooglePlayCtr>.Instance.InitGooglePayBuilder();
        }

        Singleton<AdsMgr>.Instance.InitDouyuAds();
        
        // Success releases Wait(51); failure goes through LoginGameDefeated, which stops this
        // coroutine.
        LoginServerTest.Instance.EnterGameServer(LoginServerTest.isFirstLogin, delegate
        {
            yieldWait(true);

        }, delegate (EmErrorNotice notice, string str)
        {
            LoginGameDefeated(notice, str);
        });
        yield return StartCoroutine(Wait(51));
        GameManager.instance.IsLoadRole();

        string image = Singleton<ReLoginMgr>.Instance.GetHeadUrl();
        string rName = Singleton<ReLoginMgr>.Instance.GetNickName();
        string code = IPConnector.GetInstance().CurCountryCode;
        Debug.Log("===进入游戏头像URL===" + image);
        Singleton<NetMsgControl>.Instance.RequestLoadingRole(image, rName, code, () =>
        {
            yieldWait(true);
        }, null, true);
        yield return StartCoroutine(Wait(55));
        Singleton<NetMsgControl>.Instance.RequestDailyTaskShowInfo(() =>
        {
            yieldWait(true);
        }, null, true);
        yield return StartCoroutine(Wait(56));
        Singleton<NetMsgControl>.Instance.RequestAchieveTaskList(() =>
        {
            yieldWait(true);
        }, null, true);
        yield return StartCoroutine(Wait(57));
        Singleton<NetMsgControl>.Instance.RequestAllActive(() =>
        {
            yieldWait(true);
        }, null, true);
        yield return StartCoroutine(Wait(58));
        Singleton<NetMsgControl>.Instance.RequestSeason(() =>
        {
            yieldWait(true);
        }, null, true);
        yield return StartCoroutine(Wait(59));
        // The guild step and its Wait(60) run only for union members; otherwise the bar goes
        // straight from 59 to the friend step at 61.
        if (Singleton<UnionModel>.Instance.HaveUnion)
        {
            Singleton<NetMsgControl>.Instance.RequestGuildInfo(Singleton<UnionModel>.Instance.MyUnionID, () =>
            {
                // Members above Normal rank wait for the check list before signalling; others
                // signal at once, and the box request is not waited for in either case.
                if (Singleton<UnionModel>.Instance.GetMyJob() > GuildMemberJob.Normal)
                {
                    Singleton<NetMsgControl>.Instance.RequestGuildCheckList(() =>
                    {
                        yieldWait(true);
                    }, null, true);
                }
                else
                {
                    yieldWait(true);
                }
                //请求宝箱信息
                Singleton<NetMsgControl>.Instance.RequestGuildBoxInfo();
            }, null, true);
            yield return StartCoroutine(Wait(60));
        }
        //请求好友申请列表
        Singleton<NetMsgControl>.Instance.RequestFriendCheckList(() =>
        {
            yieldWait(true);
        }, null, true);
        yield return StartCoroutine(Wait(61));
        //请求邮件列表
        Singleton<NetMsgControl>.Instance.RequestMailList(() =>
        {
            yieldWait(true);
        }, null, true);
        yield return StartCoroutine(Wait(62));
        Singleton<NetMsgControl>.Instance.RequestPVEInfo(PVEModel.Instance.Type, () =>
        {
            yieldWait(true);
        }, true);
        yield return StartCoroutine(Wait(63));
        MonoSingleton<PreLoadMgr>.Instance.PreLoadUI(delegate
        {
            yieldWait(true);
        });
        yield return StartCoroutine(Wait(65));
        MonoSingleton<PreLoadMgr>.Instance.PreLoadEntity(delegate { yieldWait(true); });
        yield return StartCoroutine(Wait(75));
        MonoSingleton<PreLoadMgr>.Instance.PreLoadSkin(delegate { yieldWait(true); });
        yield return StartCoroutine(Wait(85));
        MonoSingleton<PreLoadMgr>.Instance.PreLoadPanel(delegate { yieldWait(true); });
        yield return StartCoroutine(Wait(95));
        //判断是否需要进入战斗界面
        if (Singleton<UserModel>.Instance.BattleId > 0)
        {
            Singleton<PlayerModel>.Instance.Attack_Type = AttackType.Archives;
            Singleton<NetMsgControl>.Instance.RequestSearchOpponent(1, 0, delegate
            {
                yieldWait(true);
            }, null, true);
            // A target of 101 makes Progress pass 100, so the bar is full before the next view
            // loads.
            yield return StartCoroutine(Wait(101));
            LoadingView.instance.StartCoroutine(LoadingView.instance.AsynLoadModeAndNewView(ModeType.attackMode, UIPanelName.NewAttackingView, delegate
            {
                if (Singleton<GuideModel>.Instance.showGuide)
                {
                    GameManager.instance.LoadGuide();
                }
            }));
        }
        else
        {
            if (Singleton<GuideModel>.Instance.showGuide)
            {
                yieldWait(true);
                yield return StartCoroutine(Wait(101));
                // A first login or an empty user name sends the player to renaming; otherwise the
                // guide goes on to the home screen.
                if (LoginServerTest.isFirstLogin || string.IsNullOrEmpty(Singleton<UserModel>.Instance.Name))
                {
                    WXLoginView.Instance.ShowReName();
                }
                else
                {
                    Singleton<GuideModel>.Instance.TitleToHome();
                }
            }
            else
            {
                yieldWait(true);
                yield return StartCoroutine(Wait(101));
                LoadingView.instance.StartCoroutine(LoadingView.instance.AsynLoadModeAndNewView(ModeType.homeMode, UIPanelName.NewHomeView, false));
            }
        }
    }
}
