/*
 * Exercises the lottery wheel, its count boxes and the fish shop by driving the shared engine
 * sandbox frame by frame. Each test starts from a fresh sandbox logged in as uid 100101, with
 * every activity already requested and answered. Panels are opened through UIMgr and clicked
 * through UICamera.Notify, then time is advanced with Run or Sandbox.Tick. Asserts read the models
 * and the active state of named transforms. A request sent through NetMsgControl is answered only
 * on a later tick, so every request is followed by ticks before its effect is checked.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The lottery wheel and its boxes, and the fish shop.
[Collection("engine")]
public class LotteryTests
{
    public LotteryTests()
    {
        // Each test gets its own sandbox, so singleton state left by an earlier test never reaches
        // this one.
        Sandbox.Fresh();
        Sandbox.LoginAs(100101);
        // The lottery counts, free draws and box settings must be loaded before a page opens; the
        // two ticks let the answer arrive.
        Singleton<NetMsgControl>.Instance.RequestAllActive(null, null, true);
        Sandbox.Tick(2);
    }

    static void Run(float seconds)
    {
        // Turns seconds into whole frames of Frame.DefaultDelta. For example, with a delta of
        // 0.05, Run(0.5f) ticks ten times.
        for (float t = 0; t < seconds; t += Frame.DefaultDelta) Sandbox.Tick();
    }

    LotteryPage OpenLottery()
    {
        // The show callback switches the activity centre to the lottery page. One second of frames
        // lets the page build before lotteryPage is read.
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ActiveCenterView, p => ActiveCenterView.Instance.RefreshContent(ActivePageType.LotteryPage));
        Run(1f);
        return ActiveCenterView.Instance.lotteryPage;
    }

    [Fact]
    public void FreeDrawSpinsToTheRewardAndSpendsTheFreeCount()
    {
        LotteryPage page = OpenLottery();
        // The free marker is shown while a free draw remains, so clicking lottery_1 spends that
        // draw instead of anything else.
        Assert.True(page.Trans.Find("lottery_1/lottery1_free").gameObject.activeSelf);
        UICamera.Notify(page.Trans.Find("lottery_1").gameObject, "OnClick", null);
        // Half a second in, the wheel is still turning, and the reward panel waits for it to stop.
        Run(0.5f);
        Assert.True(ActivityModel.Instance.IsLotteryPlaying);
        Assert.False(GetRewardTwoView.Instance.IsOpen);
        Run(4f);
        Assert.False(ActivityModel.Instance.IsLotteryPlaying);
        Assert.True(GetRewardTwoView.Instance.IsOpen);
        // The draw's answer brings the lottery count to 11 and uses up the only free draw, which
        // also hides the free marker.
        Assert.Equal(11, Singleton<LotteryMgr>.Instance.LotteryCount);
        Assert.Equal(0, Singleton<AdsMgr>.Instance.FreeLotteryCount);
        Assert.False(page.Trans.Find("lottery_1/lottery1_free").gameObject.activeSelf);
    }

    [Fact]
    public void WheelStopsOnSlotEightAndOnAnEmptyQueue()
    {
        LotteryPage page = OpenLottery();
        LotteryCtr wheel = page.Trans.Find("list_item").GetComponent<LotteryCtr>();
        // Spinning with no queued reward still stops the wheel, and no reward panel opens.
        wheel.StartLottery(page);
        Run(4f);
        Assert.False(ActivityModel.Instance.IsLotteryPlaying);
        Assert.False(GetRewardTwoView.Instance.IsOpen);

        // Queues one reward with id 801. Once that spin ends, the queue is consumed, so HavePrize
        // is false, and the reward panel opens.
        Singleton<LotteryMgr>.Instance.SetLotteryReward(new List<ActivityStateBean> { new ActivityStateBean { id = 801 } });
        wheel.StartLottery(page);
        Run(4f);
        Assert.False(ActivityModel.Instance.IsLotteryPlaying);
        Assert.False(Singleton<LotteryMgr>.Instance.HavePrize);
        Assert.True(GetRewardTwoView.Instance.IsOpen);
    }

    [Fact]
    public void BoxesLightWhenReachedAndClaimOnce()
    {
        LotteryMgr mgr = Singleton<LotteryMgr>.Instance;
        RedPointModel red = Singleton<RedPointModel>.Instance;
        OpenLottery();
        // At login the 10-count box is reached and unclaimed, so it carries a red point, while the
        // 30-count box is not reached. The LOTTERY goods key has its own red point.
        Assert.True(red.HaveRedPt(RedPointType.Lottery, 10));
        Assert.False(red.HaveRedPt(RedPointType.Lottery, 30));
        Assert.True(red.HaveRedPt(RedPointType.Lottery, (int)GoodsType.LOTTERY));

        // GetItem(32, 10) returns the setting row of the 10-count box. Opening a reached box sends
        // a claim, which the two ticks let the server answer.
        ActiveCenterView.Instance.lotteryPage.DoOpenBox(Singleton<TSelfNumberSettingMgr>.Instance.GetItem(32, 10));
        Sandbox.Tick(2);
        Assert.True(mgr.BoxIsDone(10));
        // A claimed box shows the open sprite, loses its red point and has added its diamonds,
        // bringing the total to 100.
        Assert.Equal("active_luckDrawCaseOpen_icon_1", ActiveCenterView.Instance.lotteryPage.Trans.Find("right_box/000/sprite_box1").GetComponent<UISprite>().spriteName);
        Assert.False(red.HaveRedPt(RedPointType.Lottery, 10));
        Assert.Equal(100, Singleton<UserModel>.Instance.GetResourceNum(GoodsType.DIAMOND));

        // A box not reached, or one claimed, only shows what it holds.
        ActiveCenterView.Instance.lotteryPage.DoOpenBox(Singleton<TSelfNumberSettingMgr>.Instance.GetItem(32, 30));
        // An empty MsgTypeTempDict proves that no claim was sent, so only the panel listing the
        // box contents opened.
        Assert.Empty(NetMsgControl.MsgTypeTempDict);
        Assert.True(GetRewardTwoView.Instance.IsOpen);
    }

    [Fact]
    public void FishShopPricesAStoreShareAndRefusesShortFish()
    {
        Singleton<NetMsgControl>.Instance.RequestActiveFishShop(null);
        Sandbox.Tick(2);
        List<TActivityLuckDrawShop> rows = Singleton<FishShopMgr>.Instance.FishShopList;
        // Shop rows come back in ascending order of sort.
        Assert.True(rows[0].sort <= rows[1].sort && rows[1].sort <= rows[2].sort);

        ElementModel ele = Singleton<ElementModel>.Instance;
        // Takes 10% of stone capacity rounded down, times 60, divided by a fifth of the stone
        // speed, then rounds up. For example, capacity 1000 and speed 300 give floor(100) × 60 /
        // 60 = 100.
        int expected = Mathf.CeilToInt(Mathf.FloorToInt(ele.StoneCapacity * 0.1f) * 60f / (ele.StoneSpeed * 0.2f));
        Assert.Equal(expected, Singleton<FishShopMgr>.Instance.MoneyCanvertResource(GoodsType.SMALLFISH, GoodsType.STONE, 0.1f));
        // The same price on a device whose locale writes a decimal comma.
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        // Under de-DE, 0.1 is written as 0,1. The price must not change, and the finally block
        // restores the culture so later tests are unaffected.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try { Assert.Equal(expected, Singleton<FishShopMgr>.Instance.MoneyCanvertResource(GoodsType.SMALLFISH, GoodsType.STONE, 0.1f)); }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }

        long stone = Singleton<UserModel>.Instance.GetAccountTypeNum(AccountType.Stone);
        // Buying row 3 adds exactly the priced stone and leaves one small fish.
        Singleton<NetMsgControl>.Instance.RequestFishShopBuy(3, null);
        Sandbox.Tick(2);
        Assert.Equal(stone + expected, Singleton<UserModel>.Instance.GetAccountTypeNum(AccountType.Stone));
        Assert.Equal(1, Singleton<UserModel>.Instance.GetResourceNum(GoodsType.SMALLFISH));

        bool bought = false;
        // With one fish left, the second purchase is refused and its success callback never runs.
        Singleton<NetMsgControl>.Instance.RequestFishShopBuy(3, () => bought = true);
        Sandbox.Tick(2);
        Assert.False(bought);
    }
}
