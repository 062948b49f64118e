/*
 * Renders one daily top-up tier and starts its purchase. Refresh stores the tier and fills the
 * labels; Bought reads the tier's state from ActivityModel on every access, so the buy label and
 * the click guard follow the latest data the model holds.
 */
using UnityEngine;

/// <summary>A tier of the daily top-up: its price and reward, bought through the store once a day.</summary>
public class ActiveEveryDayRechargeItem : AItemBase
{
    private TTailyRecharge tier;
    private UILabel Label_Price;
    private UILabel Label_Reward;
    private GameObject Button_Buy;
    private UILabel Label_Buy;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_Price = UIUtility.GetComponent<UILabel>(Trans, "Label_Price");
        Label_Reward = UIUtility.GetComponent<UILabel>(Trans, "Label_Reward");
        Button_Buy = UIUtility.Control("Button_Buy", m_gameobj);
        Label_Buy = UIUtility.GetComponent<UILabel>(Button_Buy.transform, "Label_Buy");
        UIUtility.BindClickEvent(Button_Buy, OnClick);
    }

    public override void Refresh<T>(T data)
    {
        tier = data as TTailyRecharge;
        RefreshLabel();
    }

    private bool Bought
    {
        get
        {
            ActivityStateBean state = Singleton<ActivityModel>.Instance.getDrCharge(tier.ID);
            // State 2 counts as bought; a missing state means not bought.
            return state != null && state.state == 2;
        }
    }

    public override void RefreshLabel()
    {
        // Before Refresh has set a tier, nothing is drawn.
        if (tier == null)
            return;
        UIUtility.Safe_NGUI(ref Label_Price, StrUtil.GetText("￥{0}", tier.price));
        // Only the first reward entry of the tier is shown.
        ShowItemInfo reward = GameConst.getShowItemInfoByStr(tier.reward)[0];
        UIUtility.Safe_NGUI(ref Label_Reward, Singleton<ActivityModel>.Instance.getValueByNum((GoodsType)reward.itemType, reward.itemNum, false));
        UIUtility.Safe_NGUI(ref Label_Buy, StrUtil.GetText(Bought ? "已购买" : "购买"));
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick() || Bought)
            return;
        // The tier id is stored on the model before the store flow starts.
        Singleton<ActivityModel>.Instance.CurDrBuyID = tier.ID;
        // After payment, the daily top-up activity is requested again and updateDr receives the
        // reply.
        LoginServerTest.Instance.Pay(2, tier.price.ToString(), string.Empty, tier.ID.ToString(), tier.googlepay, () =>
            Singleton<NetMsgControl>.Instance.RequestDayRechargeActivity(Singleton<ActivityModel>.Instance.updateDr));
    }
}
