/*
 * Drives the activity centre end to end. Each test starts from a fresh sandbox logged in as 100101
 * with all activity states already requested, then claims through NetMsgControl or ActivityModel.
 * Tick brings replies and callbacks in, and the test checks reward labels, model flags, red
 * points, resources and the fake server. A callback that never fires is how a refused repeat claim
 * shows. One xUnit collection keeps these tests from running in parallel, which matters because
 * engine state such as GameObject.Roots is static.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The activity centre's claims through ActivityModel, and the rules they rest on.
[Collection("engine")]
public class ActivityTests
{
    ActivityModel model;

    /// <summary>
    /// xUnit builds a new instance per test, so this runs before each one; the Tick lets the
    /// RequestAllActive reply land before the test body.
    /// </summary>
    public ActivityTests()
    {
        Sandbox.Fresh();
        Sandbox.LoginAs(100101);
        model = Singleton<ActivityModel>.Instance;
        Singleton<NetMsgControl>.Instance.RequestAllActive(null, null, true);
        Sandbox.Tick(2);
    }

    // Loads a page's state, claims through the model, and gives the rewards the panel showed.
    List<string> Claim(Action<Action> load, Action<Action> claim)
    {
        // The load callback is null because only the state it brings matters; the ticks let it
        // arrive before the claim.
        load(null);
        Sandbox.Tick(2);
        bool done = false;
        claim(() => done = true);
        Sandbox.Tick(2);
        // Proves the claim's callback ran within two ticks.
        Assert.True(done);
        List<string> shown = new List<string>();
        // Inactive items are skipped, so only the rewards on show are read, such as "+7".
        foreach (Transform item in GetRewardTwoView.Instance.Trans.Find("grid"))
            if (item.gameObject.activeSelf) shown.Add(item.Find("Label_num").GetComponent<UILabel>().text);
        UICamera.Notify(GetRewardTwoView.Instance.Trans.Find("Button_sure").gameObject, "OnClick", null);
        return shown;
    }

    /// <summary>
    /// The asserts imply a start of 80 diamonds: +7 gives 87 and +100 gives 180.
    /// </summary>
    long Diamonds { get { return Singleton<UserModel>.Instance.GetAccountTypeNum(AccountType.Diamond); } }

    [Fact]
    public void SevenDayClaimsTodayOnce()
    {
        NetMsgControl net = Singleton<NetMsgControl>.Instance;
        Assert.Equal(new[] { "+7" }, Claim(net.RequestActiveSevenDays, model.GetSevenDayReward).ToArray());
        Assert.True(model.IsGetCurSeverDayReward);
        Assert.False(Singleton<RedPointModel>.Instance.HaveRedPt(RedPointType.SevenDay));
        Assert.Equal(87, Diamonds);

        bool again = false;
        // A second claim, with the argument 2 as written, must get no callback and leave 87.
        net.RequestActiveSevenDaysReward(2, () => again = true);
        Sandbox.Tick(2);
        Assert.False(again);
        Assert.Equal(87, Diamonds);
    }

    [Fact]
    public void SignInClaimsTodaysRow()
    {
        // Today's row, then a day later by the game's clock, that day's, then the same day a month on; each once.
        GameServer.Instance.State.activities.Find(a => a.id == 5).days = 40;
        DateTime last = DateTime.UtcNow;
        // AddMonths clamps to the month's last day, so if today is 30 January the third date is 28
        // February or 29 February, and the expected row follows day.Day in UTC.
        foreach (DateTime day in new[] { last, last.AddDays(1), last.AddDays(1).AddMonths(1) })
        {
            // Moves the game clock by the gap since the previous date: 0 seconds, then one day,
            // then one month.
            Frame.Run((float)(day - last).TotalSeconds, 3600f);
            last = day;
            List<string> shown = Claim(Singleton<NetMsgControl>.Instance.RequestActiveDaySignIn, model.GetEveryDayReward);
            TActivityDaySignIn today = model.GetEveryDayList().Find(r => r.day == day.Day);
            // The reward text's first '_' field is read as the goods type and its third as the
            // amount, formatted by getValueByNum.
            Assert.Equal(new[] { model.getValueByNum((GoodsType)int.Parse(today.reward.Split('_')[0]), int.Parse(today.reward.Split('_')[2]), false) }, shown.ToArray());
            Assert.True(model.IsGetCurEveryDayReward);
            bool again = false;
            model.GetEveryDayReward(() => again = true);
            Sandbox.Tick(2);
            Assert.False(again);
        }
    }

    [Fact]
    public void DailyTopUpBoxClaimsOnceThenIsOpenedAndItsRedPointGoesAtOnce()
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ActiveCenterView, p => ActiveCenterView.Instance.RefreshContent(ActivePageType.RechargePage));
        Sandbox.Tick(2);
        GameObject point = null;
        foreach (Transform button in ActiveCenterView.Instance.Trans.Find("grid"))
            if (button.Find("Label_Name").GetComponent<UILabel>().text == "每日充值") point = button.Find("RedPoint").gameObject;
        Assert.True(point.activeSelf);
        Sandbox.Click("title_icon");
        Sandbox.Tick(2);
        Assert.False(model.CanGetDrBox);
        Assert.Equal(3, Singleton<UserModel>.Instance.GetResourceNum(GoodsType.LOTTERY));
        // The same object must be hidden straight after the claim, with no reload.
        Assert.False(point.activeSelf);
    }

    [Fact]
    public void APageWhoseDataComesBackOnceTheCentreClosedIsNotShown()
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ActiveCenterView, p => ActiveCenterView.Instance.RefreshContent(ActivePageType.RechargePage));
        // Closing before any tick means the page's reply comes after the close; it must not reopen
        // the page.
        ActiveCenterView.Instance.CloseUI();
        Sandbox.Tick(2);
        Assert.Equal(ActivePageType.None, ActiveCenterView.Instance.CurShowPage);
        Assert.False(ActiveCenterView.Instance.rechargePage.IsActive);
    }

    [Fact]
    public void ShareThatWeChatReportsGivesItsRewardOnceAndShowsDone()
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ActiveCenterView, p => ActiveCenterView.Instance.RefreshContent(ActivePageType.SharePage));
        Sandbox.Tick(2);
        Sandbox.Click("Button_Share");
        // The longer wait lets the share step finish before the reward is claimed.
        Sandbox.Tick(10);
        Sandbox.Click("Button_Get");
        Sandbox.Tick(4);
        Assert.Equal(1, GameServer.Instance.CurrentPlayer.shareState);
        Assert.Contains(20107, Singleton<UserModel>.Instance.Skins);
        Assert.True(GetRewardTwoView.Instance.IsOpen);
        Assert.True(ActiveShareView.Instance.Trans.Find("sprite_isdone").gameObject.activeSelf);
        // GameObject.Find with one name searches active roots depth first and takes the first
        // active match.
        Assert.Equal("已分享", GameObject.Find("Label_State").GetComponent<UILabel>().text);

        bool again = false;
        Singleton<NetMsgControl>.Instance.RequestShareDone(() => again = true);
        Sandbox.Tick(2);
        Assert.False(again);
    }

    [Fact]
    public void MonthCardClaimsItsDailyReward()
    {
        NetMsgControl net = Singleton<NetMsgControl>.Instance;
        Assert.Equal(new[] { "+30" }, Claim(net.RequestActiveVip, done => net.RequestGetCardReward(1, done)).ToArray());
        // The flag and red point checks read the card state from this fresh request.
        net.RequestActiveVip(null);
        Sandbox.Tick(2);
        Assert.True(model.IsGetCurMonth);
        Assert.False(Singleton<RedPointModel>.Instance.HaveRedPt(RedPointType.MonthVip));
    }

    [Fact]
    public void HolidayAndSkinGiftClaims()
    {
        NetMsgControl net = Singleton<NetMsgControl>.Instance;
        Assert.Equal(new[] { "+30" }, Claim(net.RequestActiveNewYear, model.GetSevenNewYearReward).ToArray());
        Assert.Equal(new[] { "+25" }, Claim(net.RequestNewYearSkin, net.RequestNewYearSkinGift).ToArray());
    }

    [Fact]
    public void GiftCodeRedeemsOnce()
    {
        NetMsgControl net = Singleton<NetMsgControl>.Instance;
        // A code has nothing to load, so load is a no-op.
        Assert.Equal(new[] { "+100" }, Claim(done => { }, done => net.RequestCDKCard("GIFT1", done, null, true)).ToArray());
        bool failed = false;
        // Reusing the code must call the failure callback, and the balance stays at 180.
        net.RequestCDKCard("GIFT1", null, () => failed = true, true);
        Sandbox.Tick(2);
        Assert.True(failed);
        Assert.Equal(180, Diamonds);
    }

    [Fact]
    public void ActiveListShowsOpenActivitiesClaimableFirstThenBySort()
    {
        List<TActivityBtnState> list = model.getAllActiveList(true);
        List<int> ids = list.ConvertAll(b => b.summary.ID);
        Assert.DoesNotContain(10, ids);
        // An activity whose time is over is closed.
        GameServer.Instance.State.activities.Find(a => a.id == 8).days = 0;
        Singleton<NetMsgControl>.Instance.RequestAllActive(null, null, true);
        Sandbox.Tick(2);
        list = model.getAllActiveList(true);
        Assert.DoesNotContain(8, list.ConvertAll(b => b.summary.ID));
        // If nothing were idle, FindIndex would give -1 and GetRange would throw, so this needs
        // one idle activity; if all are idle the first range is empty.
        int firstIdle = list.FindIndex(b => !b.state);
        Assert.True(list.GetRange(0, firstIdle).TrueForAll(b => b.state));
        Assert.True(list.GetRange(firstIdle, list.Count - firstIdle).TrueForAll(b => !b.state));
        List<TActivityBtnState> idle = list.GetRange(firstIdle, list.Count - firstIdle);
        // Idle entries never decrease in sort.
        for (int i = 1; i < idle.Count; i++) Assert.True(idle[i - 1].summary.sort <= idle[i].summary.sort);
    }

    [Fact]
    public void RedPointsFollowTheClaimStateAndTheOpenFlag()
    {
        RedPointModel red = Singleton<RedPointModel>.Instance;
        // State 1 raises the seven-day red point and state 2 clears it.
        model.InitSevenDayData(new GC_Show_SevenDaysActivity_Msg { day = 3, state = 1 });
        Assert.True(red.HaveRedPt(RedPointType.SevenDay));
        model.InitSevenDayData(new GC_Show_SevenDaysActivity_Msg { day = 3, state = 2 });
        Assert.False(red.HaveRedPt(RedPointType.SevenDay));

        model.InitEveryDayData(new GC_Show_DaySignInActivity_Msg { month = 1, day = 1, state = 1 });
        Assert.True(red.HaveRedPt(RedPointType.EveryDay));

        model.InitDRData(new GC_DayRechargeActivity_Msg { stateList = new List<ActivityStateBean>(), state = 2 });
        Assert.False(red.HaveRedPt(RedPointType.DayRecharge));
        model.InitDRData(new GC_DayRechargeActivity_Msg { stateList = new List<ActivityStateBean>(), state = 1 });
        Assert.True(red.HaveRedPt(RedPointType.DayRecharge));

        model.UpdateVipInfo(new GC_Show_Card_Msg { endTime = TimeUtility.LastSrvTimeNow() + 90000000, beans = new List<ActivityStateBean> { new ActivityStateBean { state = 2 }, new ActivityStateBean { state = 1 } } });
        // Beans in states 2 and 1 with an end time ahead must give day 2 and a red point.
        Assert.Equal(2, model.MonthCurDay);
        Assert.True(red.HaveRedPt(RedPointType.MonthVip));

        // Activity 4 closed suppresses the seven-day red point even at state 1.
        model.InitData(new GC_Show_Activity_Msg { activityList = new List<Activity> { new Activity { id = 4, isOpen = 0 } } });
        model.InitSevenDayData(new GC_Show_SevenDaysActivity_Msg { day = 3, state = 1 });
        Assert.False(red.HaveRedPt(RedPointType.SevenDay));
    }

    [Fact]
    public void ActiveLeftTimeShowsTheSummaryDatesOrTheTipsAlone()
    {
        Assert.Equal("2026年12月1日 - 1月31日", model.GetActiveLeftTime(4));
        // An id with no summary falls back to the tips text alone.
        Assert.Equal("tip", model.GetActiveLeftTime(99, "tip"));
    }
}
