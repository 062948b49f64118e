/*
 * Drives two buttons on an activity page: a free gift and a paid skin pack. Their labels follow
 * ActivityModel's IsGetGift and IsBuySkin, and a click on a button whose flag is already set does
 * nothing. The gift request sets the gift state in its callback and then relabels. The purchase
 * goes through LoginServerTest.Pay, then asks the server for the skin, and relabels when that
 * request calls back.
 */
using UnityEngine;

/// <summary>The skin gift: today's free gift, and the skin pack bought through the store.</summary>
public class NewYearSkinPage : ActivityPage
{
    /// <summary>The store id of the skin pack.</summary>
    public const string SkinPackStoreId = "skin_gift_pack";

    private GameObject Button_Gift;
    private GameObject Button_Buy;
    private UILabel Label_Gift;
    private UILabel Label_Buy;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Button_Gift = UIUtility.Control("Button_Gift", m_gameobj);
        Button_Buy = UIUtility.Control("Button_Buy", m_gameobj);
        Label_Gift = UIUtility.GetComponent<UILabel>(Button_Gift.transform, "Label");
        Label_Buy = UIUtility.GetComponent<UILabel>(Button_Buy.transform, "Label");
        UIUtility.BindClickEvent(Button_Gift, OnClick);
        UIUtility.BindClickEvent(Button_Buy, OnClick);
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref Label_Gift, StrUtil.GetText(Singleton<ActivityModel>.Instance.IsGetGift ? "已领取" : "领取"));
        UIUtility.Safe_NGUI(ref Label_Buy, StrUtil.GetText(Singleton<ActivityModel>.Instance.IsBuySkin ? "已购买" : "购买"));
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
        if (obj.Equals(Button_Gift) && !Singleton<ActivityModel>.Instance.IsGetGift)
        {
            Singleton<NetMsgControl>.Instance.RequestNewYearSkinGift(() =>
            {
                // The model is updated before RefreshLabel so the label reads the new flag;
                // without it the button would keep its claim text.
                Singleton<ActivityModel>.Instance.UpdateGiftState(ActiveState.IsDoneAndGet);
                RefreshLabel();
            });
        }
        else if (obj.Equals(Button_Buy) && !Singleton<ActivityModel>.Instance.IsBuySkin)
        {
            // The store id is passed twice. The empty strings sit where ShopGiftsView passes its
            // price and hint text.
            LoginServerTest.Instance.Pay(3, string.Empty, string.Empty, SkinPackStoreId, SkinPackStoreId, () =>
                Singleton<NetMsgControl>.Instance.RequestNewYearSkin(RefreshLabel));
        }
    }
}
