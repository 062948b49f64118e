/*
 * Keeps the fish shop's entry list and works out resource conversion amounts. InitData turns a
 * list of ids into shop entries looked up in TActivityLuckDrawShopManager and keeps them ordered
 * by their sort field, and FishShopView reads that list through FishShopList. The public
 * MoneyCanvertResource picks a capacity, a production speed and a rate for a currency and resource
 * pair, scales the capacity by a fraction, and divides the result by speed times rate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FishShopMgr : Singleton<FishShopMgr>
{
    /// <summary>
    /// Created once in the constructor and refilled in place, so a caller holding the FishShopList
    /// reference sees later refills.
    /// </summary>
    List<TActivityLuckDrawShop> fishShopList;
    public FishShopMgr()
    {
        fishShopList = new List<TActivityLuckDrawShop>();
    }

    public List<TActivityLuckDrawShop> FishShopList
    {
        get { return fishShopList; }
    }

    public void InitData(List<int> list)
    {
        setFishShopList(list);
    }

    public void setFishShopList(List<int> list)
    {
        // Cleared first so repeated calls replace the entries rather than append; an empty id list
        // leaves the shop empty.
        fishShopList.Clear();
        for (int index = 0; index < list.Count; index++)
        {
            // Each id is looked up and added as returned, so duplicate ids give duplicate entries.
            TActivityLuckDrawShop item = Singleton<TActivityLuckDrawShopManager>.Instance.GetItem(list[index], true);
            fishShopList.Add(item);
        }
        // List.Sort is not stable, so entries with equal sort values may come out in any order.
        fishShopList.Sort(sortList);
    }

    /// <summary>
    /// Orders by ascending sort; equal sort values return 0.
    /// </summary>
    int sortList(TActivityLuckDrawShop t1, TActivityLuckDrawShop t2)
    {
        if (t1.sort > t2.sort)
        {
            return 1;
        }
        else if (t1.sort < t2.sort)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    public void ShowReward(List<ShowItemInfo> list)
    {
        UIMgr.Instance.ShowRewardPanel(RewardFrom.Buy, list, 0, null);
    }

    void RefreshView()
    {
        ActiveCenterView.Instance.RefreshCurOpenPage();
    }

    /// <summary>
    /// Example: with capacity 1000, conver 0.5, speed 120 and rate 1.5, the overload below floors
    /// 1000 × 0.5 to 500, then rounds 500 × 60 / (120 × 1.5) = 166.7 up to 167.
    /// </summary>
    public int MoneyCanvertResource(GoodsType money, GoodsType resource, float conver)
    {
        int CurCap = 0;
        float rate = 0.0f;
        int speed = 0;
        GetCanvertData(money, resource, out CurCap, out speed, out rate);

        return MoneyCanvertResource(conver, speed, CurCap, rate);
    }
    void GetCanvertData(GoodsType money, GoodsType resource, out int capacity, out int speed, out float rate)
    {
        // Every pair not matched below leaves capacity, speed and rate at zero.
        capacity = 0;
        speed = 0;
        rate = 0;


        // Both fish currencies share the gold capacity and speed for gold, and the stone ones for
        // stone; only the constant that supplies the rate differs.
        if (money == GoodsType.BIGFISH && resource == GoodsType.SYSTEMGOLD)
        {
            capacity = ElementModel.Instance.ProetectedGoldCap;
            speed = ElementModel.Instance.GoldSpeed;
            // The constants are written with a dot, whatever the device's locale.
            rate = float.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(120).value, System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (money == GoodsType.BIGFISH && resource == GoodsType.STONE)
        {
            capacity = ElementModel.Instance.StoneCapacity;
            speed = ElementModel.Instance.StoneSpeed;
            rate = float.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(118).value, System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (money == GoodsType.SMALLFISH && resource == GoodsType.SYSTEMGOLD)
        {
            capacity = ElementModel.Instance.ProetectedGoldCap;
            speed = ElementModel.Instance.GoldSpeed;
            rate = float.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(121).value, System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (money == GoodsType.SMALLFISH && resource == GoodsType.STONE)
        {
            capacity = ElementModel.Instance.StoneCapacity;
            speed = ElementModel.Instance.StoneSpeed;
            rate = float.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(119).value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
    /// <summary>
    /// The capacity share is floored before dividing, while the final amount is rounded up, so any
    /// fractional result goes to the next whole unit.
    /// </summary>
    int MoneyCanvertResource(float canvert, int speed, int CurCap, float rate)
    {
        int total = Mathf.FloorToInt(CurCap * canvert);
        return Mathf.CeilToInt(total * 60f / (speed * rate));
    }
    /// <summary>
    /// Unlike the general path, this rounds the share of the gold capacity up rather than flooring
    /// it, and takes its rate from GameConst.Diamond instead of a table constant.
    /// </summary>
    int BigFishCanverGold(float rote)
    {
        int total = ElementModel.Instance.ProetectedGoldCap;
        int diamond = Mathf.CeilToInt(total * rote);
        float rate = GameConst.Diamond.GetDiamondByType(GameConst.Diamond.diamondGold);
        int gold = Mathf.CeilToInt(diamond * 60f / (ElementModel.Instance.GoldSpeed * rate));
        return gold;

    }
    int BigFishCanverStone(float rote)
    {
        int total = ElementModel.Instance.StoneCapacity;
        int diamond = Mathf.CeilToInt(total * rote);
        float rate = GameConst.Diamond.GetDiamondByType(GameConst.Diamond.diamondGold);
        int stone = Mathf.CeilToInt(diamond * 60f / (ElementModel.Instance.StoneSpeed * rate));
        return stone;

    }
}
