/*
 * Shows a first-recharge reward panel that can run in a normal recharge mode, an ad-watching mode,
 * or both, as set by a per-platform constant. Init caches the widgets, binds all three buttons to
 * OnClick and loads the two constants. Refresh splits the mode string into isAds and isNor.
 * RefreshNor, RefreshAds and OnClick then read those flags together with
 * RechargeModel.FirstRecharge and AdsMgr.AdsFristRechargeState. For either state, 1 leads to a
 * claim request, 2 to a completion notice, and anything else to the shop. A finished ad ends in
 * AdsDone, which requests the reward and calls Refresh again so the buttons follow the new state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FristRechargeView : APanelBase
{
    public FristRechargeView()
    {
        isFilm = true;
    }

    private UIPanel panel;


    private GameObject Button_Get;

    private GameObject Button_Ads;

    private GameObject Button_Close;

    private GameObject g_adsTimes;

    private GameObject sprite_isdone;

    private GameObject IdleEffect;



    private UILabel label_get;

    private UILabel label_ads;

    private UILabel lb_left;

    private UILabel lb_right;


    private UITexture texturebg;

    private UITexture textureicon;

    private UITexture tex_title;


    private UITable table;


    private TCommonConstantHoriz adsHor;

    /// <summary>
    /// Parsed in Init from constant item 133 and shown beside AdsMgr.AdsCount in the ads counter;
    /// int.Parse throws if that value is not an integer.
    /// </summary>
    private int adsTimeHor = 0;

    /// <summary>
    /// isAds and isNor start false and are set only by Refresh, so OnClick relies on Refresh having
    /// run since the panel opened.
    /// </summary>
    private bool isAds = false;

    private bool isNor = false;

    public static FristRechargeView Instance
    {
        get
        {
            return Singleton<FristRechargeView>.Instance;
        }
    }
    public override void Init()
    {
        base.Init();
        Button_Get = Control("Button_Get");
        Button_Ads = Control("Button_Ads");
        Button_Close = Control("Button_Close");
        g_adsTimes = Control("AdsTimes");
        IdleEffect = Control("IdleEffect");

        panel = Trans.GetComponent<UIPanel>();
        table = UIUtility.GetComponent<UITable>(Trans, "table");
        texturebg = UIUtility.GetComponent<UITexture>(Trans, "active_Share");
        textureicon = UIUtility.GetComponent<UITexture>(Trans, "icon");
        tex_title = UIUtility.GetComponent<UITexture>(Trans, "sprite_title");

        label_get = UIUtility.GetComponent<UILabel>(Button_Get.transform, "Label");
        label_ads = UIUtility.GetComponent<UILabel>(Button_Ads.transform, "Label");
        lb_left = UIUtility.GetComponent<UILabel>(g_adsTimes.transform, "left");
        lb_right = UIUtility.GetComponent<UILabel>(g_adsTimes.transform, "right");

        UIUtility.BindClickEvent(Button_Get, OnClick);
        UIUtility.BindClickEvent(Button_Ads, OnClick);
        UIUtility.BindClickEvent(Button_Close, OnClick);
        IdleEffect.SetActive(false);
        // Item 132 is kept unparsed; every Refresh resolves it for the current platform through
        // GameConst.GetPlatformValue.
        adsHor = Singleton<TCommonConstantHorizManager>.Instance.GetItem(132);
        adsTimeHor = int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(133).value);

    }

    

    public override void Refresh()
    {
        // The resolved value must hold at least two underscore-separated fields, e.g. "1_0" gives
        // isAds true and isNor false; with fewer fields arr[1] throws an index exception.
        string _value = GameConst.GetPlatformValue(adsHor.value);
        string[] arr = _value.Split('_');
        this.isAds = arr[0].Equals("1");
        this.isNor = arr[1].Equals("1");
        // The background image depends on ad mode, and the whole panel is hidden until that image
        // arrives.
        RefreshTexture(this.isAds);
        if (isNor)
            RefreshNor();
        if (isAds)
            RefreshAds();

        // Get shows in normal mode, once a recharge state exists, or in ad mode after the ad state
        // left 0; e.g. isNor false, isAds true and both states 0 hide Get and show Ads instead.
        Button_Get.SetActive(isNor || Singleton<RechargeModel>.Instance.FirstRecharge != 0 || (Singleton<AdsMgr>.Instance.AdsFristRechargeState != 0 && isAds)); 
        Button_Ads.SetActive(isAds && Singleton<RechargeModel>.Instance.FirstRecharge == 0 && Singleton<AdsMgr>.Instance.AdsFristRechargeState == 0);

        g_adsTimes.SetActive(isAds);

        // The table is repositioned after a 0.02 s delay, following the button activations above,
        // so its layout reflects which buttons are now active.
        DataManager.instant.DelayFuncHandle(0.02f, () =>
        {
            table.Reposition();
        });



    }

    private void RefreshNor()
    {
        // && binds tighter than ||, so this reads (recharge state 1 in normal mode) or (ad state 1
        // in ad mode); OnClick uses the same pairing, keeping caption and action in step.
        if (Singleton<RechargeModel>.Instance.FirstRecharge == 1 && isNor || (Singleton<AdsMgr>.Instance.AdsFristRechargeState == 1 && isAds))
        {
            UIUtility.Safe_NGUI(ref label_get, StrUtil.GetText("领取"));
        }
        else if (Singleton<RechargeModel>.Instance.FirstRecharge == 2 && isNor || (Singleton<AdsMgr>.Instance.AdsFristRechargeState == 2 && isAds))
        {
            UIUtility.Safe_NGUI(ref label_get, StrUtil.GetText("已领取"));
        }
        else
        {
            UIUtility.Safe_NGUI(ref label_get, StrUtil.GetText("立即前往"));
        }
    }

    private void RefreshAds()
    {
        // The ad button gets its own caption only while both states are still 0.
        if (Singleton<RechargeModel>.Instance.FirstRecharge == 0 && Singleton<AdsMgr>.Instance.AdsFristRechargeState == 0)
        {
            UIUtility.Safe_NGUI(ref label_ads, StrUtil.GetText("观看广告"));
        }
        else if (Singleton<RechargeModel>.Instance.FirstRecharge == 1 && isNor || (Singleton<AdsMgr>.Instance.AdsFristRechargeState == 1 && isAds))
        {
            UIUtility.Safe_NGUI(ref label_get, StrUtil.GetText("领取"));
        }
        else if (Singleton<RechargeModel>.Instance.FirstRecharge == 2 && isNor || (Singleton<AdsMgr>.Instance.AdsFristRechargeState == 2 && isAds))
        {
            UIUtility.Safe_NGUI(ref label_get, StrUtil.GetText("已领取"));
        }
        UIUtility.Safe_NGUI(ref lb_left, Singleton<AdsMgr>.Instance.AdsCount);
        UIUtility.Safe_NGUI(ref lb_right, adsTimeHor);
    }

    private void RefreshTexture(bool isAds)
    {
        // Alpha 0 hides the panel until the background callback restores alpha 1 and starts the
        // idle effect, so a slow load keeps the panel invisible.
        panel.alpha = 0;
        string imagename = isAds ? "active_firstBuy_bg_ads.jpg" : "active_firstBuy_bg.jpg";
        TextrueLoadMgr.GetInstance().GetTextureByName(imagename, (Texture2D tex) =>
        {
            texturebg.mainTexture = tex;
            panel.alpha = 1;
            IdleEffect.SetActive(true);

        });

        TextrueLoadMgr.GetInstance().GetTextureByName("active_firstBuy_word.png", (Texture2D tex) =>
        {
            tex_title.mainTexture = tex;
            // MakePixelPerfect resizes the title widget to the loaded texture.
            tex_title.MakePixelPerfect();
        });
    }

    void OnGoto()
    {
        // This panel closes before the shop opens; the show callback then asks the shop view to
        // refresh its content.
        CloseUI();
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopTreasureView, (APanelBase panel) =>
        {
            ShopTreasureView.Instance.RefreshContent(true);
        }, null, true, false);
    }

    void DoGetReward()
    {
        Singleton<NetMsgControl>.Instance.RequestFirstRechargeReward(null, null, true);
    }

    void IsDone()
    {
        DebugManager.AlertMsg("该活动已完成");
    }

    void ShowAds()
    {
        Singleton<AdsMgr>.Instance.ShowAds(AdsDone);
    }

    void AdsDone()
    {
        // Treasure row 8's contain string is parsed twice: into type/value pairs, of which only
        // the first goes to the server, and into display items for the reward panel.
        TTreasure _ttreasureInfo = Singleton<TTreasureManager>.Instance.GetItem(8);
        List<TypeAndValue> typeAndValues = GameConst.getTypeAndValueByStr(_ttreasureInfo.contain);
        List<ShowItemInfo> showList = GameConst.getShowItemInfoByStr(_ttreasureInfo.contain);
        Singleton<NetMsgControl>.Instance.RequestAdsReward(typeAndValues[0].type, typeAndValues[0].value, () =>
        {
            // Once the server answers, the reward panel is shown at z -3300 and this view is
            // refreshed so the buttons match the new ad state.
            Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.RewardList, showList, -3300, null);
            Refresh();
        });
    }

    public override void OnClick(GameObject go)
    {
        base.OnClick(go);
        // CanClick gates every button; a blocked click does nothing beyond the base handling.
        if (!CanClick())
            return;
        if (go.Equals(Button_Get))
        {
            if ((Singleton<RechargeModel>.Instance.FirstRecharge == 1 && isNor) || (Singleton<AdsMgr>.Instance.AdsFristRechargeState == 1 && isAds))
            {
                DoGetReward();
            }
            else if ((Singleton<RechargeModel>.Instance.FirstRecharge == 2 && isNor) || (Singleton<AdsMgr>.Instance.AdsFristRechargeState == 2 && isAds))
            {
                IsDone();
            }
            else
            {
                OnGoto();
            }

        }
        else if (go.Equals(Button_Close))
        {
            CloseUI();
        }
        else if (go.Equals(Button_Ads))
        {
            ShowAds();
        }

    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
    }

    public override void OnDisable()
    {
        base.OnDisable();
        // The idle effect stays off after disable until the background load callback in
        // RefreshTexture turns it on again.
        IdleEffect.SetActive(false);
    }

}
