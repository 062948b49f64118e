/*
 * Drives the treasure shop, the first top-up and the ads. Billing refuses every purchase unless a
 * test calls PayNextPurchase just before it. Click sends a tap and then runs 0.4 seconds of
 * frames, so the pack's answer and any reward arrive before the asserts. Diamonds reads the client
 * model, which stays at 80 after a refused purchase.
 */
using UnityEngine;
using Xunit;

// The treasure shop, the first top-up and the ads, against billing that answers unpaid.
[Collection("engine")]
public class ShopTests
{
    public ShopTests()
    {
        Sandbox.Fresh();
        Sandbox.LoginAs(100101);
    }

    static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += Frame.DefaultDelta) Sandbox.Tick();
    }

    long Diamonds { get { return Singleton<UserModel>.Instance.GetAccountTypeNum(AccountType.Diamond); } }

    static void Click(Transform t) { UICamera.Notify(t.gameObject, "OnClick", null); Run(0.4f); }

    [Fact]
    public void PaidPackIsRefusedByBillingAndTheAdPackGivesItsReward()
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewHomeView);
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopTreasureView, p => ShopTreasureView.Instance.RefreshContent(true));
        Transform table = ShopTreasureView.Instance.Trans.Find("BigTable");
        // The ad pack is row 000 and the paid pack is row 001 of BigTable.
        Transform ad = table.Find("000"), paid = table.Find("001");
        // A pack with two pictures shows its second one, shifted once however often the list is refreshed.
        Transform icon = table.Find("003/sprite_icon");
        Assert.Equal("shop_diamond_3b", icon.GetComponent<UISprite>().spriteName);
        Vector3 at = icon.localPosition;
        // Refreshing again must not shift the icon a second time.
        ShopTreasureView.Instance.RefreshContent(true);
        Assert.Equal(at, icon.localPosition);
        Assert.Equal("观影获得", ad.Find("Label_Hint").GetComponent<UILabel>().text);
        // "60+60" shows the doubled first purchase still on offer.
        Assert.Equal("60+60", paid.Find("Label_oneRight").GetComponent<UILabel>().text);

        // A first click only selects the pack and shows the buy button on that pack alone.
        Click(paid);
        Assert.True(paid.Find("Sprite_BuyAndUse").gameObject.activeSelf);
        Assert.False(ad.Find("Sprite_BuyAndUse").gameObject.activeSelf);
        Click(paid.Find("Sprite_BuyAndUse"));
        // The unpaid purchase leaves the diamonds at 80.
        Assert.Equal(80, Diamonds);

        // Only a test's own call makes billing pay: then the pack's first purchase gives double.
        com.unity3d.player.UnityPlayer.currentActivity.PayNextPurchase();
        Click(paid.Find("Sprite_BuyAndUse"));
        // The paid first purchase gives 80 + 60 + 60 = 200 and relabels the pack "60", since the
        // double is now used.
        Assert.Equal(200, Diamonds);
        Assert.True(Singleton<RechargeModel>.Instance.isDoubleRecharge(1));
        Assert.Equal("60", paid.Find("Label_oneRight").GetComponent<UILabel>().text);

        Click(ad);
        Click(ad.Find("Sprite_BuyAndUse"));
        // The ad pack gives 20 diamonds, taking 200 to 220, and opens the reward panel.
        Assert.Equal(220, Diamonds);
        Assert.True(GetRewardTwoView.Instance.IsOpen);
    }

    [Fact]
    public void FirstTopUpGoesToTheShopThenClaimsOnceThenIsDone()
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.FristRechargeView);
        Transform view = FristRechargeView.Instance.Trans;
        // Before any payment, the button leads to the shop.
        Assert.Equal("立即前往", view.Find("Button_Get/Label").GetComponent<UILabel>().text);
        Click(view.Find("Button_Get"));
        Assert.True(ShopTreasureView.Instance.IsOpen);

        com.unity3d.player.UnityPlayer.currentActivity.PayNextPurchase();
        LoginServerTest.Instance.Pay(1, "6", "", "1", "gem_60", null);
        Run(0.4f);
        // A paid top-up sets FirstRecharge to 1. Claiming sets it to 2, and a further tap only
        // raises a toast.
        Assert.Equal(1, Singleton<RechargeModel>.Instance.FirstRecharge);
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.FristRechargeView);
        Assert.Equal("领取", view.Find("Button_Get/Label").GetComponent<UILabel>().text);
        Click(view.Find("Button_Get"));
        Assert.Equal(2, Singleton<RechargeModel>.Instance.FirstRecharge);
        Assert.Equal("已领取", view.Find("Button_Get/Label").GetComponent<UILabel>().text);
        Click(view.Find("Button_Get"));
        Assert.Equal("该活动已完成", Singleton<UIMgr>.Instance.UIRoot.transform.Find("Toast").GetComponent<UILabel>().text);
    }

    [Fact]
    public void FirstTopUpAdGivesTheWholePackItShows()
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.FristRechargeView);
        long gold = Singleton<UserModel>.Instance.GetAccountTypeNum(AccountType.SystemGold);
        Click(FristRechargeView.Instance.Trans.Find("Button_Ads"));
        Run(0.4f);
        // One ad gives the whole pack it shows: 50 diamonds and 500 system gold.
        Assert.Equal(80 + 50, Diamonds);
        Assert.Equal(gold + 500, Singleton<UserModel>.Instance.GetAccountTypeNum(AccountType.SystemGold));

        // With the ad path alone, the last of the needed ads makes the Get button a claim.
        Singleton<TCommonConstantHorizManager>.Instance.GetItem(132).value = "1_0";
        GameServer.Instance.CurrentPlayer.adCount = 2;
        Click(FristRechargeView.Instance.Trans.Find("Button_Ads"));
        Run(0.4f);
        Assert.Equal(1, Singleton<AdsMgr>.Instance.AdsFristRechargeState);
        Assert.Equal("领取", FristRechargeView.Instance.Trans.Find("Button_Get/Label").GetComponent<UILabel>().text);
    }

    [Fact]
    public void AdsReachTheirDoneSkipAndFailCallbacks()
    {
        AdsMgr ads = Singleton<AdsMgr>.Instance;
        string result = "";
        ads.ShowAds(() => result += "done", () => result += "failed");
        Run(0.2f);
        // An ad that plays through runs only the done callback.
        Assert.Equal("done", result);

        com.unity3d.player.GameActivity.SkipAds = true;
        ads.ShowAds(() => result += "done", () => result += "skipped");
        Run(0.2f);
        // SkipAds is turned off again right away so later ads complete.
        com.unity3d.player.GameActivity.SkipAds = false;
        Assert.Equal("doneskipped", result);

        ads.ShowAds(() => result += "done", () => result += "failed");
        // Reporting failure before the finish appends only "failed". The later ShowAdFinish runs
        // no done callback.
        ads.faliedAdFinish();
        ads.ShowAdFinish();
        Assert.Equal("doneskippedfailed", result);
        Assert.True(ads.ShowAdsTips);
        // ShowFaliedTips clears the tip flag that the failure set.
        ads.ShowFaliedTips();
        Assert.False(ads.ShowAdsTips);
    }

    [Fact]
    public void AdSignatureIsTheUidUnderItsLastSixDigits()
    {
        Singleton<UserModel>.Instance.UserId = 12345678;
        // Encrypts the uid under a key made of its last six digits: for 12345678 the key is
        // 345678, and Decrypt recovers the uid. Encrypting under 123456 gives different text.
        string sign = Singleton<AdsMgr>.Instance.GetAdsMD5();
        Assert.Equal("12345678", UnityAdsHelper.Decrypt(sign, "345678"));
        Assert.NotEqual(sign, UnityAdsHelper.Encrypt("12345678", "123456"));
    }
}
