// Stand-in for the game's server: the activities, the player's state in each, their claims and the
// gift codes.
using System.Collections.Generic;

/// <summary>An activity as the seed sets it up: open or not, and the days it runs from the server's start.</summary>
public class ServerActivity
{
    public int id;
    public int isOpen = 1;
    public int days = 7;
}

/// <summary>A gift code, its reward and who redeemed it.</summary>
public class ServerCdk
{
    public string code;
    public string reward;
    public List<long> usedBy = new List<long>();
}

/// <summary>What the activities give: the days of the seven days, the cards' daily rewards, the gifts.</summary>
public class ServerActivityRewards
{
    public List<string> sevenDay = new List<string>();
    public List<string> newYear = new List<string>();
    public string monthCard = "";
    public string yearCard = "";
    public string dayRechargeBox = "";
    public string skinGift = "";
    public string share = "";
    public string firstRecharge = "";
}

public partial class GameServer
{
    public const int SkinGoods = 7;
    private long activityStart = Now();

    /// <summary>The activities, an ended one closed; a running one has a red point when something in it can be claimed.</summary>
    private object On(CG_AllActive_Msg m)
    {
        GC_Show_Activity_Msg msg = new GC_Show_Activity_Msg { activityList = new List<Activity>() };
        foreach (ServerActivity a in State.activities)
        {
            bool running = a.isOpen == 1 && EndTime(a) > Now();
            msg.activityList.Add(new Activity { id = a.id, isOpen = running ? 1 : 0, red = running && HasClaim(a.id) ? 1 : 0, endTime = EndTime(a) });
        }
        return msg;
    }

    private long EndTime(ServerActivity a)
    {
        return activityStart + a.days * 86400000L;
    }

    /// <summary>Refuses the requests of an activity that is closed or whose time is over.</summary>
    private void CheckRunning(int id)
    {
        ServerActivity a = State.activities.Find(x => x.id == id);
        if (a == null || a.isOpen != 1 || EndTime(a) <= Now())
            throw new System.Exception("功能正在施工中...");
    }

    private bool HasClaim(int id)
    {
        switch (id)
        {
            case 3: return player.dayRechargeBox == 1;
            case 4: return !player.sevenDayClaimed.Contains(player.sevenDay);
            case 5: return !player.signInClaimed.Contains(SignInDate());
            case 7: return (player.monthCardEnd > Now() && !player.monthCardClaimed) || (player.yearCardEnd > Now() && !player.yearCardClaimed);
            case 8: return !player.newYearClaimed.Contains(player.newYearDay);
            case 9: return player.skinGiftDayState == 1;
            default: return false;
        }
    }

    private static int SignInDay()
    {
        return Today().Day;
    }

    private static int SignInMonth()
    {
        return Today().Month;
    }

    /// <summary>The game day of a sign-in claim, as yyyyMMdd.</summary>
    private static int SignInDate()
    {
        System.DateTime today = Today();
        return today.Year * 10000 + today.Month * 100 + today.Day;
    }

    /// <summary>Gives the goods of an item string "type_id_amount|…" and answers them with the new amounts.</summary>
    private GC_Reward_Msg Grant(string items)
    {
        GC_Reward_Msg msg = new GC_Reward_Msg();
        foreach (string part in items.Split('|'))
        {
            string[] v = part.Split('_');
            int type = int.Parse(v[0]), id = int.Parse(v[1]), num = int.Parse(v[2]);
            msg.rewardList.Add(new ShowItemInfo { itemType = type, itemId = id, itemNum = num });
            if (type == SkinGoods)
            {
                if (!player.skins.Contains(id))
                    player.skins.Add(id);
                msg.skins.Add(id);
            }
            else
            {
                player.Add(type, num);
                msg.goods.RemoveAll(g => g.itemType == type);
                msg.goods.Add(new ShowItemInfo { itemType = type, itemNum = (int)player.Get(type) });
            }
        }
        return msg;
    }

    private object On(CG_ActiveSevenDays_Msg m)
    {
        CheckRunning(4);
        return new GC_Show_SevenDaysActivity_Msg { day = player.sevenDay, state = player.sevenDayClaimed.Contains(player.sevenDay) ? 2 : 1 };
    }

    private object On(CG_ActiveSevenDaysReward_Msg m)
    {
        CheckRunning(4);
        if (m.day != player.sevenDay || player.sevenDayClaimed.Contains(m.day))
            return Error("今日奖励已领取");
        player.sevenDayClaimed.Add(m.day);
        return Grant(State.rewards.sevenDay[m.day - 1]);
    }

    private object On(CG_ActiveDaySignIn_Msg m)
    {
        CheckRunning(5);
        return new GC_Show_DaySignInActivity_Msg { month = SignInMonth(), day = SignInDay(), state = player.signInClaimed.Contains(SignInDate()) ? 2 : 1 };
    }

    private object On(CG_ActiveDaySignInReward_Msg m)
    {
        CheckRunning(5);
        if (m.month != SignInMonth() || m.day != SignInDay() || player.signInClaimed.Contains(SignInDate()))
            return Error("今日奖励已领取");
        TActivityDaySignIn row = System.Array.Find(Table<TActivityDaySignIn>(), r => r.month == m.month && r.day == m.day);
        player.signInClaimed.Add(SignInDate());
        return Grant(row.reward);
    }

    private object On(CG_DayRechargeActivity_Msg m)
    {
        CheckRunning(3);
        GC_DayRechargeActivity_Msg msg = new GC_DayRechargeActivity_Msg { stateList = new List<ActivityStateBean>(), state = player.dayRechargeBox };
        foreach (TTailyRecharge tier in Table<TTailyRecharge>())
            msg.stateList.Add(new ActivityStateBean { id = tier.ID, state = player.rechargeBought.Contains(tier.ID) ? 2 : 0 });
        return msg;
    }

    private object On(CG_DayRechargeGetBoxReward_Msg m)
    {
        CheckRunning(3);
        if (player.dayRechargeBox != 1)
            return Error(player.dayRechargeBox == 2 ? "宝箱已领取" : "今日充值后才能领取");
        player.dayRechargeBox = 2;
        return Grant(State.rewards.dayRechargeBox);
    }

    private object On(CG_ActivityShareInfo_Msg m)
    {
        CheckRunning(6);
        return new GC_Share_Msg { state = player.shareState, activeID = State.shareId, value = player.shareValue };
    }

    /// <summary>A finished share gives the share reward once; the share is done.</summary>
    private object On(CG_ShareDone_Msg m)
    {
        CheckRunning(6);
        if (player.shareState != 0)
            return Error("已完该分享");
        player.shareState = 1;
        return Grant(State.rewards.share);
    }

    private GC_Show_Card_Msg CardMsg()
    {
        int month = player.monthCardEnd > Now() ? (player.monthCardClaimed ? 2 : 1) : 0;
        int year = player.yearCardEnd > Now() ? (player.yearCardClaimed ? 2 : 1) : 0;
        return new GC_Show_Card_Msg
        {
            endTime = System.Math.Max(player.monthCardEnd, player.yearCardEnd),
            beans = new List<ActivityStateBean> { new ActivityStateBean { id = 1, state = month }, new ActivityStateBean { id = 2, state = year } },
        };
    }

    private object On(CG_ActiveVip_Msg m)
    {
        CheckRunning(7);
        return CardMsg();
    }

    private object On(CG_GetCardReward_Msg m)
    {
        CheckRunning(7);
        bool month = m.type == 1;
        if ((month ? player.monthCardEnd : player.yearCardEnd) <= Now())
            return Error("尚未拥有该卡");
        if (month ? player.monthCardClaimed : player.yearCardClaimed)
            return Error("今日奖励已领取");
        if (month)
            player.monthCardClaimed = true;
        else
            player.yearCardClaimed = true;
        return Grant(month ? State.rewards.monthCard : State.rewards.yearCard);
    }

    private object On(CG_ActiveNewYear_Msg m)
    {
        CheckRunning(8);
        return new GC_Show_NewYearActivity_Msg { day = player.newYearDay, state = player.newYearClaimed.Contains(player.newYearDay) ? 2 : 1 };
    }

    private object On(CG_NewYearReward_Msg m)
    {
        CheckRunning(8);
        if (m.day != player.newYearDay || player.newYearClaimed.Contains(m.day))
            return Error("今日奖励已领取");
        player.newYearClaimed.Add(m.day);
        return Grant(State.rewards.newYear[m.day - 1]);
    }

    private object On(CG_NewYearSkin_Msg m)
    {
        CheckRunning(9);
        return new GC_Show_NewYearGiftActivity_Msg { dayState = player.skinGiftDayState, buyState = player.skinGiftBuyState };
    }

    private object On(CG_NewYearSkinGift_Msg m)
    {
        CheckRunning(9);
        if (player.skinGiftDayState != 1)
            return Error("今日礼包已领取");
        player.skinGiftDayState = 2;
        return Grant(State.rewards.skinGift);
    }

    private object On(CG_CDKCard_Msg m)
    {
        ServerCdk cdk = State.cdks.Find(c => c.code == m.code);
        if (cdk == null)
            return Error("兑换码无效");
        if (cdk.usedBy.Contains(player.uid))
            return Error("该兑换码已使用");
        cdk.usedBy.Add(player.uid);
        return Grant(cdk.reward);
    }
}
