/*
 * Draws the monthly sign-in: EveryDayPage fills a grid of EveryDayItem rows from ActivityModel's
 * sign-in list and owns the claim button, while each item reads ActivityModel's current day and
 * claim flag to set its today and done marks. RefreshContent must run before the marks mean
 * anything; after a claim, RefreshLabel redraws the button and every mark.
 */
using System;
using UnityEngine;

/// <summary>The monthly sign-in page: the month's days, today marked, and today's claim.</summary>
public class EveryDayPage : AItemBase
{
    private UIGridGroup<EveryDayItem> itemGroup;
    private GameObject Button_Get;
    private UILabel Label_Get;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        itemGroup = new UIGridGroup<EveryDayItem>();
        // Grid children are ordered by name, ascending.
        itemGroup.setObj(UIUtility.Control("grid", m_gameobj), SortUtility.SortByNameUp);
        Button_Get = UIUtility.Control("Button_Get", m_gameobj);
        Label_Get = UIUtility.GetComponent<UILabel>(Button_Get.transform, "Label_Get");
        UIUtility.BindClickEvent(Button_Get, OnClick);
    }

    public void RefreshContent(Action callBack = null)
    {
        itemGroup.DefaultRefresh(Singleton<ActivityModel>.Instance.GetEveryDayList());
        RefreshLabel();
        if (callBack != null)
            callBack();
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        // Each row recomputes its marks, so a claim updates the grid without rebuilding it.
        itemGroup.RefreshLabel();
        UIUtility.Safe_NGUI(ref Label_Get, StrUtil.GetText(Singleton<ActivityModel>.Instance.IsGetCurEveryDayReward ? "已签到" : "签到"));
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick() || !obj.Equals(Button_Get))
            return;
        if (Singleton<ActivityModel>.Instance.IsGetCurEveryDayReward)
        {
            DebugManager.AlertMsg("今日奖励已领取", true);
            return;
        }
        // RefreshLabel runs once the reward request completes, switching the button and today's
        // mark.
        Singleton<ActivityModel>.Instance.GetEveryDayReward(RefreshLabel);
    }
}

/// <summary>A day of the sign-in: its reward, today's mark and the claimed mark of the days gone.</summary>
public class EveryDayItem : AItemBase
{
    private TActivityDaySignIn row;
    private UILabel Label_Day;
    private UILabel Label_num;
    private UISprite Sprite_Icon;
    private GameObject Today;
    private GameObject Done;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_Day = UIUtility.GetComponent<UILabel>(Trans, "Label_Day");
        Label_num = UIUtility.GetComponent<UILabel>(Trans, "Label_num");
        Sprite_Icon = UIUtility.GetComponent<UISprite>(Trans, "Sprite_Icon");
        Today = UIUtility.Control("Today", m_gameobj);
        Done = UIUtility.Control("Done", m_gameobj);
    }

    public override void Refresh<T>(T data)
    {
        row = data as TActivityDaySignIn;
        // Only the first reward entry is shown; icon and amount are set once per Refresh, the
        // marks in RefreshLabel.
        ShowItemInfo reward = GameConst.getShowItemInfoByStr(row.reward)[0];
        UIUtility.Safe_NGUI(ref Sprite_Icon, GameConst.Currency.getIconNameByType(reward.itemType, reward.itemId));
        UIUtility.Safe_NGUI(ref Label_num, Singleton<ActivityModel>.Instance.getValueByNum((GoodsType)reward.itemType, reward.itemNum, false));
        RefreshLabel();
    }

    public override void RefreshLabel()
    {
        ActivityModel model = Singleton<ActivityModel>.Instance;
        UIUtility.Safe_NGUI(ref Label_Day, StrUtil.GetText("{0}日", row.day));
        Today.SetActive(row.day == model.EveryCurDay);
        // Example: with current day 5 unclaimed, days 1 to 4 show done and day 5 shows today only;
        // after claiming, day 5 shows both.
        Done.SetActive(row.day < model.EveryCurDay || (row.day == model.EveryCurDay && model.IsGetCurEveryDayReward));
    }
}
