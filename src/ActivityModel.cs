/*
 * Keeps the client's activity-center state: the server's activity list, a per-activity button
 * state built from the summary config table, and the claim state of the seven-day login, daily
 * sign-in, daily recharge, month and year cards, new-year seven-day and skin gift activities. Each
 * server message handler stores its data, checks whether there is still something to claim, and
 * then adds or removes a red point and sets the button state through SetBtnState. Claim requests
 * go through NetMsgControl, and their success callbacks set the state back to claimed. A
 * per-activity message handled before InitData finds the activity closed, so its red point is
 * removed. The file also defines a list that drops its oldest item when full, and a holder for
 * chat records.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActivityModel : Singleton<ActivityModel>
{
    #region 活动状态
    /// <summary>
    /// The server's activity list, replaced in full by InitData and searched by id in
    /// CheckActiveIsOpen, CheckActiveState and GetLeftTime.
    /// </summary>
    List<Activity> _activityList;
    public List<Activity> ActivityList
    {
        get { return _activityList; }
    }
    public bool IsLotteryPlaying { get; set; }
    //后端活动状态
    public List<TActivityBtnState> allActive;
    //前端活动状态
    public List<TActivityDaySignIn> _everyActive;
    //提供给前端的 确定活动状态的字典
    public Dictionary<int, TActivityBtnState> _activeBtnDict;

    /// <summary>
    /// Calls Init so that every collection exists before any message handler runs.
    /// </summary>
    public ActivityModel()
    {
        Init();
    }

    /// <summary>
    /// One-shot flag: the first SetBtnState(..., true) after Init queues the activity center panel
    /// and clears it. Init sets it again.
    /// </summary>
    bool isInit = true;

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void Init()
    {
        // Sets the auto-open flag again and replaces every collection, so _activeBtnDict is empty
        // and the next InitData rebuilds it from config.
        isInit = true;
        allActive = new List<TActivityBtnState>();
        _activityList = new List<Activity>();
        dayRechageList = new List<ActivityStateBean>();
        _everyActive = new List<TActivityDaySignIn>();
        _activeBtnDict = new Dictionary<int, TActivityBtnState>();
    }

    /// <summary>
    /// 初始化活动数值
    /// </summary>
    /// <param name="msg"></param>
    public void InitData(GC_Show_Activity_Msg msg)
    {
        // Builds the button dictionary first, because checkActiveRedPt calls SetBtnState, which
        // only updates ids already in the dictionary.
        InitActiveBtnDict();
        _activityList.Clear();
        _activityList.AddRange(msg.activityList);
        checkActiveRedPt();
    }

    /// <summary>
    /// 初始化前端活动列表
    /// </summary>
    void InitActiveBtnDict()
    {
        // The dictionary is built only once per Init; a non-empty one is kept, so button states
        // set earlier survive later InitData calls.
        if (_activeBtnDict != null && _activeBtnDict.Count > 0)
        {
            return;
        }
        // Adds one entry per summary row, keyed by summary ID. IDs must be unique, because
        // Dictionary.Add throws on a repeated key.
        for (int i = 0; i < Singleton<TActivitySummaryManager>.Instance.GetAllItem().Length; i++)
        {
            TActivitySummary summary = Singleton<TActivitySummaryManager>.Instance.GetAllItem()[i];

            TActivityBtnState btnInfo = new TActivityBtnState();
            btnInfo.summary = summary;

            _activeBtnDict.Add(summary.ID, btnInfo);
        }
    }

    /// <summary>
    /// Scans the whole config table on each call and returns the first row with a matching ID, or
    /// null when none matches.
    /// </summary>
    public TActivitySummary GetSummaryDataByID(int id)
    {
        TActivitySummary[] summaryAll = Singleton<TActivitySummaryManager>.Instance.GetAllItem();

        for (int i = 0; i < summaryAll.Length; i++)
        {
            if (summaryAll[i].ID == id)
            {
                return summaryAll[i];
            }
        }
        return null;
    }

    public void RefreshCurOpenView()
    {
        if (ActiveCenterView.Instance != null && ActiveCenterView.Instance.IsOpen)
        {
            ActiveCenterView.Instance.RefreshCurOpenPage();
        }
    }

    /// <summary>
    /// 更新btn状态
    /// </summary>
    /// <param name="id"></param>
    /// <param name="state"></param>
    public void SetBtnState(int id, bool state)
    {
        // An id missing from the dictionary skips the update, but a true state can still queue the
        // panel below.
        if (_activeBtnDict.ContainsKey(id))
        {
            _activeBtnDict[id].state = state;
        }

        // Only the first true state after Init queues the ActiveCenterView panel. Later true
        // states, and all false ones, only update the dictionary.
        if (state)
        {
            if (isInit)
            {
                UIMgr.Instance.AddQueuePanel(UIPanelName.ActiveCenterView);
                isInit = false;
            }
        }
    }

    /// <summary>
    /// An activity counts as open only if the server list has an entry with this id and isOpen ==
    /// 1. An id that is not in the list counts as closed.
    /// </summary>
    public bool CheckActiveIsOpen(int activeId)
    {
        Activity tmp = _activityList.Find(t => {
            return t.id == activeId;
        });
        if (tmp == null)
        {
            return false;
        }
        else
        {
            return tmp.isOpen == 1;
        }
    }

    /// <summary>
    /// 检查后端活动列表是否开启
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    bool CheckActiveState(int id)
    {
        // Same test as CheckActiveIsOpen, done in one FindIndex pass. getAllActiveList uses it.
        int index = _activityList.FindIndex(t =>
        {
            return t.id == id && t.isOpen == 1;
        });
        return index >= 0;
    }

    /// <summary>
    /// 获取活动列表
    /// </summary>
    /// <param name="sort">是否排序</param>
    /// <returns></returns>
    public List<TActivityBtnState> getAllActiveList(bool sort)
    {
        //开启：前端活动列表   后端活动列表
        //排序：前端活动列表
        allActive.Clear();
        // A button is listed only when its config ID also appears as open in the server list.
        // Config rows with no server entry, and server entries with no config row, are both left
        // out.
        foreach (KeyValuePair<int, TActivityBtnState> pair in _activeBtnDict)
        {
            if (CheckActiveState(pair.Value.summary.ID))
            {
                allActive.Add(pair.Value);
            }
        }
        if (sort)
        {
            allActive.Sort(sortList);
        }
        // Returns the shared allActive field, so the next call clears and refills the same list
        // that an earlier caller may still hold.
        return allActive;
    }

    /// <summary>
    /// 活动列表排序
    /// </summary>
    /// <param name="a1"></param>
    /// <param name="a2"></param>
    /// <returns></returns>
    int sortList(TActivityBtnState a1, TActivityBtnState a2)
    {
        // Buttons whose state is true come first, then the rest in ascending summary.sort. For
        // example, (true, sort 5) comes before (false, sort 1), and between two false entries sort
        // 2 comes before sort 7.
        if (a1.state && !a2.state)
        {
            return -1;
        }

        if (!a1.state && a2.state)
        {
            return 1;
        }

        if (a1.summary.sort > a2.summary.sort)
        {
            return 1;
        }

        if (a1.summary.sort < a2.summary.sort)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Formats a bonus as "+value" plus "%" when isRate is set. For example, num 15 with isRate
    /// true gives "+15%".
    /// </summary>
    public string getValueByNum(GoodsType type, int num, bool isRate)
    {
        string rate = isRate ? "%" : string.Empty;

        string value = num.ToString();

        if (type == GoodsType.SHIELD || type == GoodsType.PURPLESPIRIT || type == GoodsType.YELLOWSPIRIT)
        {
            // For these three types num is in minutes, so it is multiplied into seconds before
            // formatting. For example, 30 becomes 1800.
            value = TimeUtility.SecondIntToDateStr(num * 60, true);//时间单位分钟
        }

        return "+" + value + rate;
    }

    /// <summary>
    /// 跳转活动
    /// </summary>
    /// <param name="activeType"></param>
    public void OpenActive(int activeType)
    {
    }
    public void refrshView()
    {
        // Refreshes the task view's current page only while that view is open.
        if (NewTaskView.Instance.IsOpen)
            NewTaskView.Instance.RefreshCurOpenPage();
    }
    /// <summary>
    /// 角标红点
    /// </summary>
    void checkActiveRedPt()
    {
        // Only entries that are both red and open add a red point here. Entries without the flag
        // are never cleared by this loop.
        for (int i = 0; i < _activityList.Count; i++)
        {
            if (_activityList[i].red == 1 && _activityList[i].isOpen == 1)
            {
                //活动列表 类型活动，传递过来都是1
                //条状，需要 1000 * 传递值;
                RedPointModel.Instance.AddOrUpDateRedPt((RedPointType)(_activityList[i].id * 1000));
                SetBtnState(_activityList[i].id, true);
            }
        }
    }
    #endregion


    #region 七日活动登陆

    int _sevenCurDay;
    public int SevenCurDay { get { return _sevenCurDay; } }

    int _todaySeverDayState;
    /// <summary>
    /// State 2 is what the claim callback writes. Any other value leaves today's reward claimable.
    /// </summary>
    public bool IsGetCurSeverDayReward { get { return _todaySeverDayState == 2; } }

    public void InitSevenDayData(GC_Show_SevenDaysActivity_Msg msg)
    {
        _sevenCurDay = msg.day;
        _todaySeverDayState = msg.state;

        // The red point and button turn on only when today's reward is unclaimed and the activity
        // is open. Otherwise both are turned off.
        if (!IsGetCurSeverDayReward && CheckActiveIsOpen((int)ActivePageType.SevenDayPage))
        {
            RedPointModel.Instance.AddOrUpDateRedPt(RedPointType.SevenDay);
            SetBtnState((int)ActivePageType.SevenDayPage, true);
        }
        else
        {
            RedPointModel.Instance.ReMoveRedPt(RedPointType.SevenDay);
            SetBtnState((int)ActivePageType.SevenDayPage, false);
        }
    }

    /// <summary>
    /// 发送领取奖励
    /// </summary>
    /// <param name="callBack"></param>
    public void GetSevenDayReward(Action callBack)
    {
        // Sends the stored current day. On success the callback marks today claimed, clears the
        // red point and the button, and calls callBack once.
        NetMsgControl.Instance.RequestActiveSevenDaysReward(_sevenCurDay, () =>
        {
            _todaySeverDayState = 2;
            RedPointModel.Instance.ReMoveRedPt(RedPointType.SevenDay);
            SetBtnState((int)ActivePageType.SevenDayPage, false);
            if (callBack != null)
            {
                callBack();
                callBack = null;
            }
        });
    }

    /// <summary>
    /// 获得活动剩余时间
    /// </summary>
    /// <returns></returns>
    public string GetLeftTime()
    {
        string leftStr = string.Empty;

        // An empty string is returned when the seven-day activity is not in the server list.
        Activity tmp = _activityList.Find(t => { return t.id == (int)ActivePageType.SevenDayPage; });
        if (tmp == null)
            return leftStr;

        double leftSecond = tmp.endTime - TimeUtility.LastSrvTimeNow();
        // The millisecond difference is divided by 1000 into whole seconds. For example, 90500 ms
        // gives 90. A result of zero or less shows the expired text.
        int tmpValue = (int)(leftSecond / 1000);

        leftStr = tmpValue > 0 ? TimeUtility.SecondIntToDateStr(tmpValue) : StrUtil.GetText("活动已过期");

        return leftStr;
    }

    public void ShowGetReward(List<ShowItemInfo> list)
    {
        UIMgr.Instance.ShowRewardPanel(RewardFrom.Get, list, 0);
    }
    #endregion

    #region 日常签到

    int _everyCurDay;
    public int EveryCurDay { get { return _everyCurDay; } }

    int _todayEveryDayState;
    public bool IsGetCurEveryDayReward { get { return _todayEveryDayState == 2; } }

    int _month;
    public void InitEveryDayData(GC_Show_DaySignInActivity_Msg msg)
    {
        _everyCurDay = msg.day;
        // The month is stored because both the claim request and GetEveryDayList filter by it.
        _month = msg.month;
        _todayEveryDayState = msg.state;

        if (!IsGetCurEveryDayReward && CheckActiveIsOpen((int)ActivePageType.EveryDayPage))
        {
            RedPointModel.Instance.AddOrUpDateRedPt(RedPointType.EveryDay);
            SetBtnState((int)ActivePageType.EveryDayPage, true);
        }
        else
        {
            RedPointModel.Instance.ReMoveRedPt(RedPointType.EveryDay);
            SetBtnState((int)ActivePageType.EveryDayPage, false);
        }
    }

    public void GetEveryDayReward(Action callBack)
    {
        // Sends the stored month and day. Success marks today claimed and clears the red point and
        // button.
        NetMsgControl.Instance.RequestActiveDaySignInReward(_month, _everyCurDay, () =>
        {
            _todayEveryDayState = 2;
            RedPointModel.Instance.ReMoveRedPt(RedPointType.EveryDay);
            SetBtnState((int)ActivePageType.EveryDayPage, false);
            if (callBack != null)
            {
                callBack();
                callBack = null;
            }
        });
    }

    public List<TActivityDaySignIn> GetEveryDayList()
    {
        // Rebuilds the shared _everyActive list from config rows for the stored month, sorted by
        // ascending day.
        _everyActive.Clear();
        TActivityDaySignIn[] tmpData = Singleton<TActivityDaySignInManager>.Instance.GetAllItem();
        for (int i = 0; i < tmpData.Length; i++)
        {
            if (tmpData[i].month == _month)
                _everyActive.Add(tmpData[i]);
        }

        _everyActive.Sort(sortList);

        return _everyActive;
    }

    /// <summary>
    /// This overload is chosen by argument type for the sign-in rows. It orders them by day.
    /// </summary>
    int sortList(TActivityDaySignIn a1, TActivityDaySignIn a2)
    {

        if (a1.day > a2.day)
        {
            return 1;
        }

        if (a1.day < a2.day)
        {
            return -1;
        }

        return 1;
    }

    #endregion


    #region 每日充值

    /// <summary>
    /// Per-day recharge states from the last message. Entries are looked up by id through
    /// getDrCharge and updateDr.
    /// </summary>
    List<ActivityStateBean> dayRechageList;//天数

    /// <summary>
    /// CanGetDrBox treats 1 as claimable, and the claim callback sets 2.
    /// </summary>
    int boxstate; //礼包是否可领取
    public bool CanGetDrBox { get { return boxstate == 1; } }

    /// <summary>
    /// Starts at -1, so updateDr matches nothing until a purchase id is set.
    /// </summary>
    int _curBuyID = -1;
    public int CurDrBuyID
    {
        get
        {
            return _curBuyID;
        }
        set
        {
            _curBuyID = value;
        }
    }
    public void InitDRData(GC_DayRechargeActivity_Msg msg)
    {
        dayRechageList.Clear();
        dayRechageList.AddRange(msg.stateList);

        boxstate = msg.state;

        // The red point and button turn on only when the box is claimable and the recharge
        // activity is open.
        if (CanGetDrBox && CheckActiveIsOpen((int)ActivePageType.RechargePage))
        {
            RedPointModel.Instance.AddOrUpDateRedPt(RedPointType.DayRecharge);
            SetBtnState((int)ActivePageType.RechargePage, true);
        }
        else
        {
            RedPointModel.Instance.ReMoveRedPt(RedPointType.DayRecharge);
            SetBtnState((int)ActivePageType.RechargePage, false);
        }
    }

    public ActivityStateBean getDrCharge(int drID)
    {
        return dayRechageList.Find(t => {
            return t.id == drID;
        });
    }

    public void showDrReward(List<ShowItemInfo> list)
    {
        UIMgr.Instance.ShowRewardPanel(RewardFrom.Get, list, 0);
    }

    public void sendGetDrRechargeBox(Action callBack = null,Action deful=null)
    {
        // The request is sent only while the box is claimable. Otherwise neither callback runs.
        if (boxstate == 1)
        {
            NetMsgControl.Instance.RequestDayRechargeGetBoxReward(() =>
            {
                // On success: the state is set to claimed, callBack runs, and the red point and
                // button are cleared. A failed request only calls deful.
                boxstate = 2;
                if (callBack != null)
                {
                    callBack();
                }
                RedPointModel.Instance.ReMoveRedPt(RedPointType.DayRecharge);
                SetBtnState((int)ActivePageType.RechargePage, false);
            },()=> {
                if (deful != null)
                {
                    deful();
                }
            });
        }
    }

    //更新充值天数
    public void updateDr()
    {
        // Marks the entry for the current purchase id as state 2. If no entry matches, the list is
        // unchanged. The page currently shown is then refreshed.
        int index = dayRechageList.FindIndex(t => {
            return t.id == CurDrBuyID;
        });
        if (index >= 0)
        {
            dayRechageList[index].state = 2;
        }
        if (ActiveCenterView.Instance.IsOpen)
        {
            ActivePageType curType = ActiveCenterView.Instance.CurShowPage;
            ActiveCenterView.Instance.RefreshContent(curType);
        }
    }


    #endregion

    #region 至尊月签
    int monCurDay;
    public int MonthCurDay { set { monCurDay = value; } get { return monCurDay; } }
    public bool IsMonthVip { set; get; }
    public bool IsYearVip { set; get; }
    public bool IsGetCurMonth { set; get; }
    public bool IsGetCurYear { set; get; }

    GC_Show_Card_Msg vipMsg;
    public void UpdateVipInfo(GC_Show_Card_Msg msg)
    {
        vipMsg = msg;
        // leftTime is in milliseconds. The days are rounded up, so 129600000 ms (1.5 days) gives
        // 2, and 0 gives 0.
        long leftTime = TimeUtility.SrvTimeLastToLong(msg.endTime);
        monCurDay = Mathf.CeilToInt(leftTime / 1000f / 86400f);
        // Bean 0 feeds the month flags and bean 1 the year flags. A state above 0 sets the Vip
        // flag and a state above 1 sets the Get flag, so state 1 means held but not yet claimed.
        IsMonthVip = msg.beans[0].state > 0;
        IsGetCurMonth = msg.beans[0].state > 1;
        IsYearVip = msg.beans[1].state > 0;
        IsGetCurYear = msg.beans[1].state > 1;
        // The button stays on while either card is held but not claimed.
        bool vis = (IsMonthVip && !IsGetCurMonth) || (IsYearVip && !IsGetCurYear);
        SetBtnState((int)ActivePageType.VipPage, vis);
        RefreshMonthVipRedPt();
    }

    public void GetVipReward(GC_Reward_Card_Msg msg)
    {
        UIMgr.Instance.ShowRewardPanel(RewardFrom.Get, msg.rewardList, -3500);
        // Uses the flags from the last UpdateVipInfo. Nothing in this method changes them.
        bool vis = (IsMonthVip && !IsGetCurMonth) || (IsYearVip && !IsGetCurYear);
        SetBtnState((int)ActivePageType.VipPage, vis);
    }

    public void RefreshMonthVipRedPt()
    {
        // This method only adds the red point. Removal happens in ReMoveVipRedPt.
        bool haveRed = (IsMonthVip && vipMsg.beans != null && vipMsg.beans.Count > 0 && vipMsg.beans[0].state == 1) || (IsYearVip && vipMsg.beans != null && vipMsg.beans.Count > 0 && vipMsg.beans[1].state == 1);

        if (haveRed && CheckActiveIsOpen((int)ActivePageType.VipPage))
        {
            RedPointModel.Instance.AddOrUpDateRedPt(RedPointType.MonthVip);
        }
    }

    public void ReMoveVipRedPt(int vipType)
    {
        // vipType 1 marks bean 0 claimed and 2 marks bean 1. Any other value changes no state but
        // still rechecks the red point. vipMsg must already be set by UpdateVipInfo.
        if (vipType == 1)
        {
            vipMsg.beans[0].state = 2;
        }
        else if (vipType == 2)
        {
            vipMsg.beans[1].state = 2;
        }
        bool haveRed = (IsMonthVip && vipMsg.beans != null && vipMsg.beans.Count > 0 && vipMsg.beans[0].state == 1) || (IsYearVip && vipMsg.beans != null && vipMsg.beans.Count > 0 && vipMsg.beans[1].state == 1);
        if (!haveRed)
        {
            RedPointModel.Instance.ReMoveRedPt(RedPointType.MonthVip);
        }
    }

    #endregion

    #region 七日登陆 新春版
    int _sevenNewYearCurDay;
    public int SevenNewYearCurDay { get { return _sevenNewYearCurDay; } }

    int _todaySeverNewYearState;
    public bool IsGetCurSeverNewYearReward { get { return _todaySeverNewYearState == 2; } }

    /// <summary>
    /// 领取状态
    /// </summary>
    /// <param name="msg"></param>
    public void UpdateNewYearInfo(GC_Show_NewYearActivity_Msg msg)
    {
        _sevenNewYearCurDay = msg.day;
        _todaySeverNewYearState = msg.state;

        // Same rule as the seven-day login: the red point and button are on only while today's
        // reward is unclaimed and the activity is open.
        if (!IsGetCurSeverNewYearReward && CheckActiveIsOpen((int)ActivePageType.SevenNewYearPage))
        {
            RedPointModel.Instance.AddOrUpDateRedPt(RedPointType.SevenNewYear);
            SetBtnState((int)ActivePageType.SevenNewYearPage, true);
        }
        else
        {
            RedPointModel.Instance.ReMoveRedPt(RedPointType.SevenNewYear);
            SetBtnState((int)ActivePageType.SevenNewYearPage, false);
        }
    }

    /// <summary>
    /// 发送领取奖励
    /// </summary>
    /// <param name="callBack"></param>
    public void GetSevenNewYearReward(Action callBack)
    {
        // Sends the stored new-year day. Success marks it claimed and clears the red point and
        // button.
        NetMsgControl.Instance.RequestNewYearReward(_sevenNewYearCurDay, () =>
        {
            _todaySeverNewYearState = 2;
            RedPointModel.Instance.ReMoveRedPt(RedPointType.SevenNewYear);

            SetBtnState((int)ActivePageType.SevenNewYearPage, false);

            if (callBack != null)
            {
                callBack();
                callBack = null;
            }
        });
    }


    /// <summary>
    /// Appends the start year, month and day and the end month and day to tips. The times are read
    /// from the summary's open and close strings: the text before the first space is split on '-'.
    /// The month and day pass through int.Parse, so a part "03" prints as 3.
    /// </summary>
    public string GetActiveLeftTime(int activeId,string tips="")
    {
        string leftStr = tips;

        // Any failure, such as a missing summary or a malformed time string, is swallowed. The
        // single append happens last, so the result is then just tips.
        try
        {
            TActivitySummary tmpValue = GetSummaryDataByID(activeId);
            string[] startTimes = tmpValue.openTime.Split(' ');
            string[] endTimes = tmpValue.closeTime.Split(' ');

            string[] startTime = startTimes[0].Split('-');
            string[] endTime = endTimes[0].Split('-');

            leftStr += startTime[0] + StrUtil.GetText("年") + int.Parse(startTime[1]) + StrUtil.GetText("月") + int.Parse(startTime[2]) + StrUtil.GetText("日") + " - " + int.Parse(endTime[1]) + StrUtil.GetText("月") + int.Parse(endTime[2]) + StrUtil.GetText("日");
        }
        catch (Exception)
        {
        }

        return leftStr;
    }

    #endregion

    #region 皮肤礼包领取状态
    /// <summary>
    /// 每日礼包
    /// </summary>
    public bool IsGetGift
    {
        get
        {
            // A value of 2 or more means the daily gift has been taken, as the field's own comment
            // gives.
            return _getGift >= 2;
        }
    }
    int _getGift;   //1 可领取2不可领取
    public bool IsBuySkin
    {
        get
        {
            return _buyState >= 2;
        }
    }
    int _buyState;
    public void InitGiftState(GC_Show_NewYearGiftActivity_Msg msg)
    {
        _getGift = msg.dayState;//已领
        // The purchase reward panel opens only on a change to buy state 2 from an earlier nonzero
        // state. The first message, while _buyState is still 0, never opens it.
        if (_buyState != 0 && _buyState != msg.buyState && msg.buyState == 2)
        {
            // The reward items come from the common constant row with this id, parsed into a list
            // by GameConst.
            TCommonConstantHoriz cfg = TCommonConstantHorizManager.Instance.GetItem(150, true);
            List<ShowItemInfo> infos = GameConst.getShowItemInfoByStr(cfg.value);
            UIMgr.Instance.ShowRewardPanel(RewardFrom.Buy, infos, -3500);
        }
        _buyState = msg.buyState;//已购
        SkinGiftRedPt();
    }

    void SkinGiftRedPt()
    {
        // Only the daily gift state drives the red point and button; the buy state does not.
        bool canGo = _getGift < 2;
        if (canGo)
        {
            RedPointModel.Instance.AddOrUpDateRedPt(RedPointType.SkinGift);
            SetBtnState((int)ActivePageType.NewYearSkinPage, true);
        }
        else
        {
            RedPointModel.Instance.ReMoveRedPt(RedPointType.SkinGift);
            SetBtnState((int)ActivePageType.NewYearSkinPage, false);
        }
    }

    public void UpdateGiftState(ActiveState state)
    {
        // Recomputes the red point right away. UpdateSkinState only stores the buy state.
        _getGift = (int)state;
        SkinGiftRedPt();
    }

    public void UpdateSkinState(ActiveState state)
    {
        _buyState = (int)state;
    }
    #endregion
}

/// <summary>
/// A list that uses Capacity as its maximum length. Adding past it first removes index 0, so
/// capacity 3 holding a, b, c plus d gives b, c, d. The new Add hides List.Add, so calls through a
/// List&lt;T&gt; reference, AddRange and Insert are not bounded.
/// </summary>
public class LimitList<T> : List<T>
{
    public LimitList(int capacity) : base(capacity)
    {
        // A capacity of zero or less becomes 1, so the list keeps at least the latest item.
        base.Capacity = capacity > 0 ? capacity : 1;
    }

    public LimitList(IEnumerable<T> collection, int capacity) : base(collection)
    {
        // The collection is copied first, so it must hold no more items than capacity, because
        // setting Capacity below Count throws.
        base.Capacity = capacity > 0 ? capacity : 1;
    }

    public new void Add(T item)
    {
        if (base.Count + 1 > base.Capacity)
        {
            RemoveAt(0);
        }
        base.Add(item);
    }
}

/// <summary>
/// 方便红点读取处理
/// </summary>
public class HandleChatInfo
{
    /// <summary>
    /// Marks whether the red-point handling has already processed this chat record.
    /// </summary>
    public bool Handled;
    public long uuid;
    public string timeStr;
    public ChatInfo chatInfo;
}
