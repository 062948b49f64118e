/*
 * One fish-shop row: Refresh stores a TActivityLuckDrawShop row and draws it, Amount works out
 * what it gives, and a click reports the row to callBack for selection and, on the buy button,
 * checks the fish balance and sends the buy. The FishShopView passed in getPara is told to redraw
 * its money after a purchase.
 */
using System;
using UnityEngine;

/// <summary>
/// A row of the fish shop: what it gives (a share of a store worked out by FishShopMgr, or a fixed
/// goods), its price in small or big fish, its selection and its buy button.
/// </summary>
public class FishShopItem : ASelectItemBase
{
    public Action<FishShopItem> callBack;
    private TActivityLuckDrawShop row;
    private FishShopView shop;
    private UISprite Sprite_Icon;
    private UILabel Label_num;
    private UISprite Sprite_Price;
    private UILabel Label_Price;
    private GameObject Select;
    private GameObject Button_Buy;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Sprite_Icon = UIUtility.GetComponent<UISprite>(Trans, "Sprite_Icon");
        Label_num = UIUtility.GetComponent<UILabel>(Trans, "Label_num");
        Sprite_Price = UIUtility.GetComponent<UISprite>(Trans, "Sprite_Price");
        Label_Price = UIUtility.GetComponent<UILabel>(Trans, "Label_Price");
        Select = UIUtility.Control("Select", m_gameobj);
        Button_Buy = UIUtility.Control("Button_Buy", m_gameobj);
        Select.SetActive(false);
        UIUtility.BindClickEvent(m_gameobj, OnClick);
        UIUtility.BindClickEvent(Button_Buy, OnClick);
    }

    public override void getPara(object args)
    {
        // Null if the argument is not a FishShopView, which only skips the money refresh after
        // buying.
        shop = args as FishShopView;
    }

    public override void Refresh<T>(T data)
    {
        row = data as TActivityLuckDrawShop;
        RefreshLabel();
    }

    /// <summary>What the row gives now.</summary>
    public int Amount
    {
        get
        {
            // goods is underscore-separated as type, id, count. Example: "5_0_100" with conver 0
            // gives 100; with conver above 0 the count field is ignored and FishShopMgr decides.
            string[] goods = row.goods.Split('_');
            if (row.conver > 0)
                return Singleton<FishShopMgr>.Instance.MoneyCanvertResource((GoodsType)row.priceType, (GoodsType)int.Parse(goods[0]), row.conver);
            return int.Parse(goods[2]);
        }
    }

    public override void RefreshLabel()
    {
        if (row == null)
            return;
        string[] goods = row.goods.Split('_');
        // The goods icon comes from type and id; the price icon uses the price type with id 0.
        UIUtility.Safe_NGUI(ref Sprite_Icon, GameConst.Currency.getIconNameByType(int.Parse(goods[0]), int.Parse(goods[1])));
        UIUtility.Safe_NGUI(ref Label_num, Singleton<ActivityModel>.Instance.getValueByNum((GoodsType)int.Parse(goods[0]), Amount, false));
        UIUtility.Safe_NGUI(ref Sprite_Price, GameConst.Currency.getIconNameByType(row.priceType, 0));
        UIUtility.Safe_NGUI(ref Label_Price, row.price);
    }

    public override void InSelect()
    {
        Select.SetActive(true);
    }

    public override void NoSelect()
    {
        Select.SetActive(false);
    }

    public override void OnClick(GameObject obj)
    {
        if (!CanClick())
            return;
        // The root and the buy button both report here, so pressing buy also selects the row.
        if (callBack != null)
            callBack(this);
        if (!obj.Equals(Button_Buy))
            return;
        // A balance below the price stops the request with a big or small fish message, chosen by
        // the price type.
        if (Singleton<UserModel>.Instance.GetResourceNum((GoodsType)row.priceType) < row.price)
        {
            DebugManager.AlertMsg(row.priceType == (int)GoodsType.BIGFISH ? "大鱼干不足" : "小鱼干不足", true);
            return;
        }
        Singleton<NetMsgControl>.Instance.RequestFishShopBuy(row.ID, () =>
        {
            if (shop != null)
                shop.RefreshMoney();
        });
    }
}
