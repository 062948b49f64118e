/*
 * Draws the month and year card state from ActivityModel and requests a card's daily reward on
 * click, then reloads the VIP state before redrawing.
 */
using UnityEngine;

/// <summary>The month and year cards: owned or not, the days left, and each card's daily claim.</summary>
public class MonthCardPage : ActivityPage
{
    private UILabel Label_Days;
    private GameObject Button_Month;
    private GameObject Button_Year;
    private UILabel Label_Month;
    private UILabel Label_Year;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_Days = UIUtility.GetComponent<UILabel>(Trans, "Label_Days");
        Button_Month = UIUtility.Control("Button_Month", m_gameobj);
        Button_Year = UIUtility.Control("Button_Year", m_gameobj);
        Label_Month = UIUtility.GetComponent<UILabel>(Button_Month.transform, "Label");
        Label_Year = UIUtility.GetComponent<UILabel>(Button_Year.transform, "Label");
        UIUtility.BindClickEvent(Button_Month, OnClick);
        UIUtility.BindClickEvent(Button_Year, OnClick);
    }

    private static string CardText(bool own, bool got)
    {
        // Not owned wins over claimed: an unowned card always shows the not-opened text.
        return StrUtil.GetText(!own ? "未开通" : got ? "已领取" : "领取");
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        ActivityModel model = Singleton<ActivityModel>.Instance;
        // The days line is blank unless at least one card is owned; both cards share MonthCurDay.
        UIUtility.Safe_NGUI(ref Label_Days, model.IsMonthVip || model.IsYearVip ? StrUtil.GetText("剩余{0}天", model.MonthCurDay) : string.Empty);
        UIUtility.Safe_NGUI(ref Label_Month, CardText(model.IsMonthVip, model.IsGetCurMonth));
        UIUtility.Safe_NGUI(ref Label_Year, CardText(model.IsYearVip, model.IsGetCurYear));
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
        // Month maps to 1, year to 2; any other object gives 0 and is ignored.
        int type = obj.Equals(Button_Month) ? 1 : obj.Equals(Button_Year) ? 2 : 0;
        if (type == 0)
            return;
        // The reward request is followed by RequestActiveVip so the labels are drawn from
        // refreshed card state.
        Singleton<NetMsgControl>.Instance.RequestGetCardReward(type, () => Singleton<NetMsgControl>.Instance.RequestActiveVip(RefreshLabel));
    }
}
