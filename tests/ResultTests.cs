/*
 * Plays whole battles, either PvP through Attack or PVE level 1 through PVE, by steering
 * AttackMode with move codes. It then drives NewResultView, the remind, log and defence panels,
 * and the login that shows the defence results. Asserts compare the client labels and models with
 * the server's own player records, read through Me. Click waits out the panel click interval and
 * ticks twice, so any request it sends is answered before the next assert. DefenderLogsIn switches
 * the server's current player and replays a login to home, so one test can look at both sides of a
 * battle.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// After a battle: NewResultView's buttons, messages, the logs, and the defence results at login.
// The seed's only defender is player A (100201), whose layout the moves below beat with 3 stars.
[Collection("engine")]
public class ResultTests
{
    /// <summary>
    /// These are the direction codes read by Sandbox.Steer, one per step.
    /// </summary>
    const int Up = 0, Right = 1, Left = 3;
    static readonly int[] Win = { Up, Up, Up, Left, Up, Up, Right, Up, Up, Up };

    public ResultTests()
    {
        Sandbox.Fresh();
        Sandbox.LoginAs(100101);
    }

    static NewResultView Attack(params int[] moves)
    {
        // Searching and then two ticks put AttackMode.instant into a battle against the seed's
        // defender before any steering.
        BattleInterface.NormalSearchOpponet();
        Sandbox.Tick(2);
        if (moves.Length == 0)
            AttackMode.instant.Leave();
        Sandbox.Steer(AttackMode.instant, moves);
        return NewResultView.Instance;
    }

    static NewResultView PVE(params int[] moves)
    {
        // Begins level 1, stage 1. The callback switches into normal attack mode once the begin
        // answer arrives.
        Singleton<NetMsgControl>.Instance.RequestPVEBegin(1, 1, () => DataManager.instant.TransformMode(TransformModeType.ToNormalAttackMode));
        Sandbox.Tick(2);
        if (moves.Length == 0)
            AttackMode.instant.Leave();
        Sandbox.Steer(AttackMode.instant, moves);
        return NewResultView.Instance;
    }

    static GameObject Find(APanelBase panel, string path)
    {
        return panel.Trans.Find(path).gameObject;
    }

    static string Label(APanelBase panel, string path)
    {
        return Find(panel, path).GetComponent<UILabel>().text;
    }

    static void Click(APanelBase panel, string path)
    {
        UICamera.Notify(Find(panel, path), "OnClick", null);
        // Waiting ClickInterval lets the next click on the same panel through its click guard, and
        // the two ticks deliver any answer.
        Frame.Run(APanelBase.ClickInterval);
        Sandbox.Tick(2);
    }

    ServerPlayer Me
    {
        // This is the server's record of the logged-in player, so asserts see what the server
        // stored and not the client model.
        get { return GameServer.Instance.CurrentPlayer; }
    }

    [Fact]
    public void WonAttackShowsItsStarsInTurnCountsTheGoldUpAndDoublesItOnceForFree()
    {
        NewResultView view = Attack(Win);
        // Stars appear in turn. At first only star 1 shows and the gold count is still running;
        // after 1.5 seconds star 3 shows and the count reaches 180.
        Assert.True(Find(view, "StarExpolde1").activeSelf);
        Assert.False(Find(view, "StarExpolde3").activeSelf);
        Assert.NotEqual("180", Label(view, "Label_GetGold"));
        Frame.Run(1.5f);
        Assert.True(Find(view, "StarExpolde3").activeSelf);
        Assert.Equal("180", Label(view, "Label_GetGold"));
        Assert.Equal("免费加倍", Label(view, "Button_Double/Label"));
        long gold = Me.Get((int)AccountType.GrowGold);

        // Doubling shows 360 (180 × 2). On the server, gold rises by only the extra 180, and the
        // free double count drops to 0.
        Click(view, "Button_Double");
        Frame.Run(1f);
        Assert.Equal("360", Label(view, "Label_GetGold"));
        Assert.Equal("已加2倍", Label(view, "Button_Double/jibei"));
        Assert.Equal(gold + 180, Me.Get((int)AccountType.GrowGold));
        Assert.Equal(0, Singleton<AdsMgr>.Instance.FreeCarCount);
        // A second tap adds nothing and hides the offer label.
        Click(view, "Button_Double");
        Assert.Equal(gold + 180, Me.Get((int)AccountType.GrowGold));
        Assert.False(Find(view, "Button_Double/Label").activeSelf);

        // The doubled look is this result's only.
        view = Attack(Win);
        Assert.False(Find(view, "Button_Double/jibei").activeSelf);
        Assert.True(Find(view, "Button_Double/Label").activeSelf);
    }

    [Fact]
    public void DoubleUsesACardOrOffersToBuyOneWhenThereIsNone()
    {
        Me.freeCar = 0;
        Me.doubleCard = 1;
        // The server fields are changed first, then the role is reloaded, so the client sees no
        // free double and one double card.
        Singleton<NetMsgControl>.Instance.RequestLoadingRole("1", "", "", null, null, true);
        Sandbox.Tick(2);
        NewResultView view = Attack(Win);
        Assert.Equal("加倍?", Label(view, "Button_Double/Label"));
        // A second tap before the answer sends no second request.
        UICamera.Notify(Find(view, "Button_Double"), "OnClick", null);
        Frame.Run(2 * APanelBase.ClickInterval);
        UICamera.Notify(Find(view, "Button_Double"), "OnClick", null);
        Assert.Single(NetMsgControl.MsgTypeTempDict);
        Sandbox.Tick(2);
        // The card paid for the double: the diamonds stay at 80, and the multiplier is 2.
        Assert.Equal(0, Me.doubleCard);
        Assert.Equal(80, Me.Get((int)AccountType.Diamond));
        Assert.Equal(2, NetMsgControl.mul);

        view = Attack(Win);
        Click(view, "Button_Double");
        // With no card left, tapping opens a tip to buy one for 30 diamonds. Accepting it takes
        // the diamonds from 80 to 50 and doubles the result.
        Assert.Equal("购买暴击卡", Label(NewTipView.Instance, "Label_Title"));
        Assert.Equal("30", Label(NewTipView.Instance, "Cost/Label_Cost"));
        Sandbox.Click("Button_Ok");
        Sandbox.Tick(2);
        Assert.Equal(50, Me.Get((int)AccountType.Diamond));
        Assert.Equal("已加2倍", Label(view, "Button_Double/jibei"));
    }

    [Fact]
    public void AdDoubleDoublesAfterTheAdIsWatched()
    {
        NewResultView view = Attack(Win);
        Assert.True(Find(view, "Button_FreeDouble").activeSelf);
        Click(view, "Button_FreeDouble");
        // Half a second plays the ad. The ad double count becomes 2 on both server and client, and
        // the free button hides.
        Frame.Run(0.5f);
        Sandbox.Tick(2);
        Assert.Equal(2, Me.adCar);
        Assert.Equal(2, Singleton<AdsMgr>.Instance.AdsCarCount);
        Assert.Equal("已加2倍", Label(view, "Button_Double/jibei"));
        Assert.False(Find(view, "Button_FreeDouble").activeSelf);
    }

    [Fact]
    public void LostAttackOffersTheSolutionForItsCostAndPlaysIt()
    {
        NewResultView view = Attack();
        Assert.Equal("失败", Label(view, "Label_Remark"));
        // A loss has no double to offer.
        Assert.False(Find(view, "Button_Double").activeSelf);
        long gold = Me.Get((int)AccountType.GrowGold);
        // The solution costs 50 growth gold, taken on both server and client, and it gives the
        // defender 5 diamonds.
        Click(view, "Button_Solution");
        Assert.Equal("50", Label(NewTipView.Instance, "Cost/Label_Cost"));
        Sandbox.Click("Button_Ok");
        Sandbox.Tick(2);
        Assert.Equal(gold - 50, Me.Get((int)AccountType.GrowGold));
        Assert.Equal(gold - 50, Singleton<UserModel>.Instance.GrowGold);
        Assert.Equal(5, GameServer.Instance.State.players.Find(p => p.uid == 100201).Get((int)AccountType.Diamond));
        Assert.True(NewSolutionView.Instance.IsOpen);
        Sandbox.Click("PlayBtn");
        // Ticks until the solution replay succeeds. The 3000-tick bound keeps a replay that never
        // finishes from looping forever.
        for (int i = 0; i < 3000 && SolutionMode.instant.state != CheckModeState.success; i++)
            Sandbox.Tick();
        Assert.Equal(CheckModeState.success, SolutionMode.instant.state);

        // Reporting the defender of a PVP solution.
        Sandbox.Click("ReportBtn");
        Sandbox.Click("Button_Ok");
        Sandbox.Tick(2);
        // The report names the defender 100201, with type 1.
        Assert.Equal(100201, GameServer.Instance.State.reports[0].uid);
        Assert.Equal(1, GameServer.Instance.State.reports[0].type);
    }

    [Fact]
    public void NextFindsAnotherOpponent()
    {
        NewResultView view = Attack();
        AttackMode first = AttackMode.instant;
        Click(view, "Button_Next");
        Frame.Run(0.5f);
        Sandbox.Tick(2);
        // Next builds a new AttackMode and makes it current. The opponent is A again, as the
        // seed's only defender.
        Assert.NotSame(first, AttackMode.instant);
        Assert.Same(AttackMode.instant, ModeManager.instant.currentMode);
        Assert.Equal("A", Singleton<PlayerModel>.Instance.PlayerInfo.name);
    }

    [Fact]
    public void PVEWinOffersTheNextLevelAndALostLevelItsSolution()
    {
        // These twelve moves win level 1 with two stars. PVE results offer no remind button, and
        // Next Checkpoint moves to level 2.
        NewResultView view = PVE(Up, Up, Up, Right, Right, Up, Up, Up, Up, Left, Left, Up);
        Assert.Equal(2, PVEModel.Instance.win.star);
        Assert.False(Find(view, "Button_Remind").activeSelf);
        Click(view, "Button_NextCheckpoint");
        Frame.Run(0.5f);
        Sandbox.Tick(2);
        Assert.Equal(2, PVEModel.Instance.Level);
        Assert.Equal("PVE 2", Singleton<PlayerModel>.Instance.PlayerInfo.name);

        // Leaving level 2 loses it, which hides Next Checkpoint. Its solution costs 90, replays
        // the 12 recorded steps and offers no report button.
        AttackMode.instant.Leave();
        Sandbox.Tick(3);
        Assert.False(Find(view, "Button_NextCheckpoint").activeSelf);
        Click(view, "Button_Solution");
        Assert.Equal("90", Label(NewTipView.Instance, "Cost/Label_Cost"));
        Sandbox.Click("Button_Ok");
        Sandbox.Tick(2);
        Assert.Equal(12, SolutionMode.record.steps.Count);
        Assert.False(Find(NewSolutionView.Instance, "ReportBtn").activeSelf);
    }

    [Fact]
    public void HomePVEPlaysTheLevelAfterTheLastPassedAndMovesNoCups()
    {
        int cups = Me.cup;
        PVE(Up, Up, Up, Right, Right, Up, Up, Up, Up, Left, Left, Up);
        // A PVE win leaves the cups unchanged.
        Assert.Equal(cups, Me.cup);
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewHomeView);
        // The home PVE button starts the level after the last one passed, which is level 2 here.
        // Losing that level keeps the button on 2.
        Sandbox.Click("Button_PVE");
        Sandbox.Tick(2);
        Assert.Equal("PVE 2", Singleton<PlayerModel>.Instance.PlayerInfo.name);

        // A lost level is played again.
        AttackMode.instant.Leave();
        Sandbox.Tick(3);
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewHomeView);
        Sandbox.Click("Button_PVE");
        Sandbox.Tick(2);
        Assert.Equal("PVE 2", Singleton<PlayerModel>.Instance.PlayerInfo.name);
    }

    [Fact]
    public void PVEBattleResumedAtLoginEndsInThePVEResult()
    {
        Singleton<NetMsgControl>.Instance.RequestPVEBegin(1, 1, null);
        Sandbox.Tick(2);
        // Restarts the sandbox while a PVE battle is running, then logs in again through the PC
        // button with a fresh GameManager.
        Sandbox.Restart();
        Singleton<UtilsTools>.Instance.setUserData(string.Empty, "tester", "123456", "1", ReLoginType.PCLogin, null, null, null, null, string.Empty);
        GameObject root = new GameObject("GameManager");
        root.AddComponent<GameManager>();
        root.AddComponent<UnityAdsHelper>();
        // Six seconds let the startup reach the login screen; ten more seconds cover loading and
        // resuming the battle.
        Frame.Run(6f);
        Sandbox.Click("Button_PC");
        Frame.Run(10f);
        // The resumed battle is still PVE level 1. Leaving it gives the PVE result, with a
        // solution button and no remind button.
        Assert.Equal("PVE 1", Label(NewAttackingView.Instance, "Label_Name"));

        AttackMode.instant.Leave();
        Frame.Run(1f);
        Assert.True(Find(NewResultView.Instance, "Button_Solution").activeSelf);
        Assert.False(Find(NewResultView.Instance, "Button_Remind").activeSelf);
    }

    [Fact]
    public void PromotionTipCountsTheWonCupsOnce()
    {
        // Starts both client and server at 240 cups. A win adds 30 cups (240 to 270) with no tip,
        // and only the second win shows it, so the cups won are not counted twice.
        Me.cup = Singleton<UserModel>.Instance.Cup = 240;
        NewResultView view = Attack(Win);
        Assert.False(Find(view, "Item_CupMaxTip").activeSelf);
        Assert.Equal(270, Singleton<UserModel>.Instance.Cup);
        view = Attack(Win);
        Assert.True(Find(view, "Item_CupMaxTip").activeSelf);
    }

    // The defender logs in: its role, then the loading screen enters home.
    static void DefenderLogsIn(long uid)
    {
        bool isNew;
        string text;
        // Makes uid the server's current player, reloads its role and runs the loading coroutine
        // into home mode, as a real login would.
        GameServer.Instance.Enter(uid, out isNew, out text);
        Singleton<NetMsgControl>.Instance.RequestLoadingRole("1", "", "", null, null, true);
        Sandbox.Tick(2);
        LoadingView loading = new GameObject("Loading").AddComponent<LoadingView>();
        // Sandbox.Run drives the loading coroutine to its end.
        Sandbox.Run(loading.AsynLoadModeAndNewView(ModeType.homeMode, UIPanelName.NewHomeView, true));
        Sandbox.Tick(2);
    }

    [Fact]
    public void MessageLeftAfterAnAttackShowsAtTheDefendersNextLoginWithItsResult()
    {
        Attack(Win);
        Click(NewResultView.Instance, "Button_Remind");
        NewRemindView remind = NewRemindView.Instance;
        // Six expressions are offered. Sending with none chosen keeps the view open; choosing
        // index 3 marks it, and sending then closes the view and hides the remind button.
        Assert.Equal(6, remind.express.Count);
        Click(remind, "Button_Send");
        Assert.True(remind.IsOpen);
        UICamera.Notify(remind.express[3].gameObject, "OnClick", null);
        Assert.True(remind.express[3].gou.activeSelf);
        Click(remind, "Button_Send");
        Assert.False(remind.IsOpen);
        Assert.False(Find(NewResultView.Instance, "Button_Remind").activeSelf);

        DefenderLogsIn(100201);
        // At the defender's login, CheckRemind shows the sender, texture express_3 and its
        // description. Closing it opens the defence view listing the attacker.
        Assert.True(CheckRemind.Instance.IsOpen);
        Assert.Equal("[FFFF53]测试员[-]对您说:", CheckRemind.Instance.Msg.text);
        Assert.Equal("express_3", CheckRemind.Instance.tex.mainTexture.name);
        Assert.Equal("你的布局太弱了", CheckRemind.Instance.Desc.text);
        Click(CheckRemind.Instance, "Button_Close");
        Assert.True(NewBeAttackView.Instance.IsOpen);
        Assert.Equal("测试员", Label(NewBeAttackView.Instance, "BeAttackLog/Grid/000/Label_Name"));
        // A later role message (a layout enabled) leaves the login's defence results.
        Singleton<NetMsgControl>.Instance.RequestEnableLayout(1, null);
        Sandbox.Tick(2);
        // The defence list is still there after the later role answer.
        Assert.Single(Singleton<UserModel>.Instance.BeAttacked);

        // A second login has nothing new.
        Singleton<UIMgr>.Instance.CloseUI(UIPanelName.NewBeAttackView);
        DefenderLogsIn(100201);
        Assert.False(CheckRemind.Instance.IsOpen);
        // The second login has no message and no defence results.
        Assert.Empty(Singleton<UserModel>.Instance.BeAttacked);
    }

    [Fact]
    public void ExpressionsMostUsedComeFirstThenByTheirId()
    {
        List<ExpressionStrcut> list = new List<ExpressionStrcut>
        {
            new ExpressionStrcut { expressID = 4, count = 0 },
            new ExpressionStrcut { expressID = 2, count = 1 },
            new ExpressionStrcut { expressID = 1, count = 0 },
            new ExpressionStrcut { expressID = 6, count = 3 },
        };
        // Sorts by count, highest first, then by id, lowest first. Counts 3 and 1 place 6 and 2
        // first, and the tie at 0 puts 1 before 4.
        list.Sort(new ExpressionCompare());
        Assert.Equal(new[] { 6, 2, 1, 4 }, list.ConvertAll(e => e.expressID));

        // With two uses stored for express_5 and none for the others, expression 5 leads the grid
        // and expression 1 comes next.
        PlayerPrefs.SetInt("express_5", 2);
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.RemindView);
        Assert.Equal("5", Find(NewRemindView.Instance, "Grid").transform.GetChild(0).name);
        Assert.Equal("1", Find(NewRemindView.Instance, "Grid").transform.GetChild(1).name);
    }

    [Fact]
    public void DefenceAdviceBuysGuardsThenUpgradesThemThenChangesTheLayout()
    {
        UserModel user = Singleton<UserModel>.Instance;
        ElementDataInfo totem = Singleton<ElementModel>.Instance.GetElementInfoList(UnitType.Totem)[0];
        string Advice()
        {
            // Reopening the view on every call makes the tip recompute from the current totem
            // level and HasExitPerfect.
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewBeAttackView);
            GameObject tip = Find(NewBeAttackView.Instance, "ConditionTip");
            return tip.activeSelf ? tip.GetComponent<UILabel>().text : null;
        }
        // TFailureReminding by totem level: 3 wants 4 guards, 2 wants three of level 2, 1 two of level 1.
        user.HasExitPerfect = true;
        totem.Level = 3;
        Assert.Equal("建议购买守卫", Advice());
        totem.Level = 2;
        Assert.Equal("建议升级守卫", Advice());
        totem.Level = 1;
        Assert.Equal("建议修改布局", Advice());
        user.HasExitPerfect = false;
        // Without HasExitPerfect, no tip is shown at any level.
        Assert.Null(Advice());
    }

    [Fact]
    public void LogsListDefencesAndAttacksWithReplayAndOneCounterattack()
    {
        Attack(Win);
        // Doubles before the logs open, so the defender's lost gold can be compared with the
        // attacker's double later.
        Click(NewResultView.Instance, "Button_Double");
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.LogView);
        Sandbox.Tick(2);
        LogView logs = LogView.Instance;
        Assert.Equal("A", Label(logs, "Grid_Attack/000/Label_Name"));
        Assert.Equal("完美", Label(logs, "Grid_Attack/000/Label_Remark"));
        Click(logs, "Grid_Attack/000/Button_Replay");
        // Replaying an attack row enters ReplayMode with status 1.
        Assert.IsType<ReplayMode>(ModeManager.instant.currentMode);
        Assert.Equal(1, NewReplayView.status);

        DefenderLogsIn(100201);
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.LogView);
        Sandbox.Tick(2);
        Assert.Equal("测试员", Label(logs, "Grid_Defend/000/Label_Name"));
        Assert.Equal("-30", Label(logs, "Grid_Defend/000/Label_GetCup"));
        // The defender lost the gold won, not the attacker's double.
        Assert.Equal("180", Label(logs, "Grid_Defend/000/Label_LostGold"));
        // A counterattack is a PVP battle, whatever the battle before it was.
        AttackMode.attackType = AttackType1.PVE;
        Click(logs, "Grid_Defend/000/Button_BackAttack");
        Assert.IsType<AttackMode>(ModeManager.instant.currentMode);
        Assert.Equal("测试员", Singleton<PlayerModel>.Instance.PlayerInfo.name);
        Assert.Equal(AttackType.BackAttack, Singleton<PlayerModel>.Instance.Attack_Type);
        Assert.Equal(AttackType1.PVP, AttackMode.attackType);

        AttackMode.instant.Leave();
        Sandbox.Tick(3);
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.LogView);
        Sandbox.Tick(2);
        // After one counterattack, that row's button is hidden.
        Assert.False(Find(logs, "Grid_Defend/000/Button_BackAttack").activeSelf);
    }

    [Fact]
    public void DefenceLogRowShowsItsCounterattackStateResultKindAndStars()
    {
        LogView.logs = new GC_Log_Msg();
        for (int i = 0; i < 4; i++)
            LogView.logs.defends.Add(new DefenseRecordInfo { id = i, name = "P" + i, canCounterattack = i, status = i % 3, start = i, gold = -10 });
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.TestOtherLogs);
        LogView logs = LogView.Instance;
        for (int i = 0; i < 4; i++)
        {
            string row = "Grid_Defend/00" + i + "/";
            // Only canCounterattack 0 shows the button. Content c shows when c equals i, the icon
            // follows status (0 lost gold, 1 shield, 2 friend), and start sets the number of
            // stars.
            Assert.Equal(i == 0, Find(logs, row + "Button_BackAttack").activeSelf);
            for (int c = 1; c <= 3; c++)
                Assert.Equal(i == c, Find(logs, row + "Content" + c).activeSelf);
            Assert.Equal(i % 3 == 0, Find(logs, row + "Label_LostGold").activeSelf);
            Assert.Equal(i % 3 == 1, Find(logs, row + "ShieldIcon").activeSelf);
            Assert.Equal(i % 3 == 2, Find(logs, row + "FriendIcon").activeSelf);
            for (int s = 1; s <= 3; s++)
                Assert.Equal(s <= i, Find(logs, row + "Grid_Star/Star" + s).activeSelf);
        }
        // A gold value of −10 is shown without its sign.
        Assert.Equal("10", Label(logs, "Grid_Defend/000/Label_LostGold"));
    }

    [Fact]
    public void ViewOtherLogOpensTheLogsOfThePlayerWhoseIdIsTyped()
    {
        Attack(Win);
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ViewOtherLog);
        // Typing 100201 opens that player's logs as TestOtherLogs, showing the tester's attack on
        // them and one child under Grid_Attack.
        Find(ViewOtherLog.Instance, "Input_Self").GetComponent<UIInput>().value = "100201";
        Click(ViewOtherLog.Instance, "Button_Yes");
        Assert.True(LogView.Instance.IsOpen);
        Assert.Equal(UIPanelName.TestOtherLogs, LogView.Instance.UIName);
        Assert.Equal("测试员", Label(LogView.Instance, "Grid_Defend/000/Label_Name"));
        Assert.Equal(1, LogView.Instance.Trans.Find("Grid_Attack").childCount);
    }
}
