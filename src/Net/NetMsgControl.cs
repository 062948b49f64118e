using System;
using System.Collections.Generic;

/// <summary>
/// Builds each request, hands it to the game server and, when the answer comes, updates the models
/// and runs the caller's callback.
/// </summary>
public class NetMsgControl : Singleton<NetMsgControl>
{
    /// <summary>Requests still awaiting an answer, by request id.</summary>
    public static Dictionary<int, object> MsgTypeTempDict = new Dictionary<int, object>();
    /// <summary>The multiplier of the last double-gold answer.</summary>
    public static int mul;
    /// <summary>The layout the last layout answer carried.</summary>
    public static DefenseLayout newDefense;
    /// <summary>The map of the next map advance.</summary>
    public static int newMapid;
    /// <summary>The rewards the last answer carried.</summary>
    public static List<NetRewardItem> rewardList = new List<NetRewardItem>();

    public void RequestLoadingRole(string image, string name, string countryCode, Action ok, Action fail, bool wait)
    {
        throw new NotImplementedException("#5");
    }

    public void RequestDailyTaskShowInfo(Action ok, Action fail, bool wait)
    {
        throw new NotImplementedException("#5");
    }

    public void RequestAchieveTaskList(Action ok, Action fail, bool wait)
    {
        throw new NotImplementedException("#5");
    }

    public void RequestAllActive(Action ok, Action fail, bool wait)
    {
        throw new NotImplementedException("#5");
    }

    public void RequestSeason(Action ok, Action fail, bool wait)
    {
        throw new NotImplementedException("#5");
    }

    public void RequestMailList(Action ok, Action fail, bool wait)
    {
        throw new NotImplementedException("#5");
    }

    public void RequestPVEInfo(int type, Action ok, bool wait)
    {
        throw new NotImplementedException("#5");
    }

    public void RequestDayRechargeActivity(Action ok)
    {
        throw new NotImplementedException("#6");
    }

    public void RequestActiveSevenDays(Action ok)
    {
        throw new NotImplementedException("#6");
    }

    public void RequestActiveDaySignIn(Action ok)
    {
        throw new NotImplementedException("#6");
    }

    public void RequestActivityShareInfo(Action ok)
    {
        throw new NotImplementedException("#6");
    }

    public void RequestActiveVip(Action ok)
    {
        throw new NotImplementedException("#6");
    }

    public void RequestActiveNewYear(Action ok)
    {
        throw new NotImplementedException("#6");
    }

    public void RequestNewYearSkin(Action ok)
    {
        throw new NotImplementedException("#6");
    }

    public void RequestActiveSevenDaysReward(int day, Action ok)
    {
        throw new NotImplementedException("#6");
    }

    public void RequestActiveDaySignInReward(int month, int day, Action ok)
    {
        throw new NotImplementedException("#6");
    }

    public void RequestDayRechargeGetBoxReward(Action ok, Action fail)
    {
        throw new NotImplementedException("#6");
    }

    public void RequestNewYearReward(int day, Action ok)
    {
        throw new NotImplementedException("#6");
    }

    public void RequestCDKCard(string code, Action ok, Action fail, bool wait)
    {
        throw new NotImplementedException("#6");
    }

    public void RequestActiveLotteryData(Action ok)
    {
        throw new NotImplementedException("#7");
    }

    public void RequestActiveFishShop(Action ok)
    {
        throw new NotImplementedException("#7");
    }

    public void RequestActiveLotteryReward(Action ok, Action fail, bool wait)
    {
        throw new NotImplementedException("#7");
    }

    public void RequestActiveDoLottery(int type, int useType, Action ok)
    {
        throw new NotImplementedException("#7");
    }

    public void RequestBuyResource(int id, int count, Action ok)
    {
        throw new NotImplementedException("#7");
    }

    public void RequestActiveLotteryRewardCount(int boxId, Action ok)
    {
        throw new NotImplementedException("#7");
    }

    public void RequestFirstRechargeReward(Action ok, Action fail, bool wait)
    {
        throw new NotImplementedException("#8");
    }

    public void RequestAdsReward(int type, int value, Action ok, Action fail = null, bool wait = false)
    {
        throw new NotImplementedException("#8");
    }

    public void RequestFriendApply(long uid, Action ok)
    {
        throw new NotImplementedException("#9");
    }

    public void RequestFriendRecommend(Action ok)
    {
        throw new NotImplementedException("#9");
    }

    public void RequestFriendSearch(long uid, Action ok)
    {
        throw new NotImplementedException("#9");
    }

    public void RequestFriendGive(long uid, Action ok)
    {
        throw new NotImplementedException("#9");
    }

    public void RequestFriendList(Action ok)
    {
        throw new NotImplementedException("#9");
    }

    public void RequestFriendCheckList(Action ok, Action fail = null, bool wait = false)
    {
        throw new NotImplementedException("#9");
    }

    public void RequestGuildInfo(long guildId, Action ok, Action fail = null, bool wait = false)
    {
        throw new NotImplementedException("#9");
    }

    public void RequestGuildBoxInfo(Action ok = null)
    {
        throw new NotImplementedException("#9");
    }

    public void RequestGuildCheckList(Action ok, Action fail, bool wait)
    {
        throw new NotImplementedException("#9");
    }

    public void RequestAccelerateUpgradeElement(long onlyId, int a, int accelerateType, Action ok, Action fail)
    {
        throw new NotImplementedException("#10");
    }

    public void RequestUseSkinFunction(long onlyId, int skinId, bool b, Action ok)
    {
        throw new NotImplementedException("#10");
    }

    public void RequestBuySkinFunction(int skinId, long onlyId, Action ok)
    {
        throw new NotImplementedException("#10");
    }

    public void RequestSearchOpponent(int type, long uid, Action ok, Action fail = null, bool wait = false)
    {
        throw new NotImplementedException("#11");
    }

    public void RequestOther(long id, Action ok)
    {
        throw new NotImplementedException("#11");
    }

    public void RequestPVEBegin(int type, int level, Action ok)
    {
        throw new NotImplementedException("#11");
    }

    public void RequestOnekeyLayout(int pos, Action ok, Action fail, bool wait)
    {
        throw new NotImplementedException("#12");
    }

    public void RequestEnableLayout(int pos, Action ok)
    {
        throw new NotImplementedException("#12");
    }

    public void RequestChangeMap(Action ok)
    {
        throw new NotImplementedException("#12");
    }

    public void RequestGetOneKeyLayout(int mapId, List<int> ids, Action ok, Action fail, bool wait)
    {
        throw new NotImplementedException("#12");
    }

    public void RequestSaveMap(DefenseLayout layout, Action ok, Action fail, bool wait)
    {
        throw new NotImplementedException("#12");
    }

    public void RequestFinishAdvanceMap(DefenseLayout layout, Action ok, Action fail, bool wait)
    {
        throw new NotImplementedException("#12");
    }

    public void RequestDoubleGold(int useType, Action ok)
    {
        throw new NotImplementedException("#13");
    }

    public void RequestPVEDouble(int type, int level, int star, int useType, Action ok)
    {
        throw new NotImplementedException("#13");
    }

    public void RequestSeeSolution(long recordId, Action ok)
    {
        throw new NotImplementedException("#13");
    }

    public void RequestPVESeeSolution(int type, int level, Action ok)
    {
        throw new NotImplementedException("#13");
    }

    public void RequestTestLog(long uid, int type, Action ok)
    {
        throw new NotImplementedException("#13");
    }
}
