/*
 * Runs the activity center, a panel with a scrolling column of activity buttons and one content
 * page shown at a time. Refresh loads the title art and rebuilds the buttons from ActivityModel,
 * then opens a page. A button click stores the button in itemBtn and calls that page's Refresh
 * method. That method checks the activity is open, builds the page once from the preload pool, and
 * usually requests its data from the server. When the reply comes back and the button is still
 * chosen, the page is registered in pageDict and refreshed with succeedCall, which shows only that
 * page and fades the panel in. Closing the view resets this state; Destroy also returns the pages
 * to the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ActiveCenterView : APanelBase
{
    /// <summary>
    /// clearData sets this alpha to 0 and succeedCall sets it to 1, so the view stays invisible
    /// after a close until the next page's data has been shown.
    /// </summary>
    private UIPanel panel;
    public GameObject Button_Close;
    /// <summary>
    /// Anchor transform that every page is instantiated under when it is first built.
    /// </summary>
    private GameObject parent;
    /// <summary>
    /// Hidden in Init and in clearData; shown only by the delayed call in succeedCall.
    /// </summary>
    private GameObject effect;
    private UITexture tex_title;
    public UISelectGridGroup<ActiveBtnItem> ButtonGroup;
    /// <summary>
    /// Replaced on each RefreshContent call with the list ActivityModel returns.
    /// </summary>
    private List<TActivityBtnState> ActiveList;
    private UIScrollView btnscrollview;
    /// <summary>
    /// Each page field stays null until its button is first clicked, is then reused for later
    /// clicks, and goes back to null in DestroyChild.
    /// </summary>
    public LotteryPage lotteryPage;  //幸运转盘
    public ActiveEveryDayRechargeView rechargePage; //每日充值
    public FishShopView fishShopPage; //鱼竿商店
    public SevenDayPage sevenDayPage; //七日登录
    public EveryDayPage everyDayPage; //每日签到
    public SharePage sharePage;//每日分享
    public MonthCardPage monthCardPage;//月卡兑换
    public SevenNewYearPage sevenNewYearPage;//开春七日礼
    public NewYearSkinPage newYearSkinPage;//开春特惠
    public GroupGiftPage groupGiftPage;//抢购
    public NewProductsPage newProductsPage;//推荐新品

    /// <summary>
    /// Holds only pages whose data request has already returned. Update and the teardown in
    /// clearData walk this map, so a page that is built but still waiting on the server gets
    /// neither; DestroyChild gives back every page that is built.
    /// </summary>
    private Dictionary<ActivePageType, AItemBase> pageDict = new Dictionary<ActivePageType, AItemBase>();
    /// <summary>
    /// None while nothing is shown; Update uses it to choose which registered page to tick each
    /// frame.
    /// </summary>
    public ActivePageType CurShowPage = ActivePageType.None;

    /// <summary>
    /// The button last clicked. A reply for another page than this one is dropped (IsChosen), so
    /// succeedCall acts on the page whose data came back.
    /// </summary>
    private ActiveBtnItem itemBtn;

    public ActiveCenterView()
    {
        isFilm = true;
    }

    public static ActiveCenterView Instance
    {
        get
        {
            return Singleton<ActiveCenterView>.Instance;
        }
    }

    /// <summary>
    /// Finds the child widgets by name and builds the button grid, which keeps its buttons sorted
    /// by name in ascending order.
    /// </summary>
    public override void Init()
    {
        base.Init();
        panel = Trans.GetComponent<UIPanel>();
        Button_Close = Control("Button_Close");
        parent = Control("CenterPosHolder");
        effect = Control("IdleEffect");
        btnscrollview = GetComponent<UIScrollView>("Buttons");
        tex_title = GetComponent<UITexture>("Title");
        ButtonGroup = new UISelectGridGroup<ActiveBtnItem>();
        ButtonGroup.setObj(UIUtility.Control("grid", m_gameobj), SortUtility.SortByNameUp);
        effect.SetActive(false);
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Close, OnClick, true);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Close);
    }

    public override void Refresh()
    {
        base.Refresh();
        TextrueLoadMgr.GetInstance().GetTextureByName("active_activityCenter_word.png", delegate(Texture2D tex)
        {
            tex_title.mainTexture = tex;
            tex_title.MakePixelPerfect();
        });
        // Passing None always opens the first button in the rebuilt list.
        RefreshContent(ActivePageType.None, true);
    }

    /// <summary>
    /// Rebuilds the buttons from ActivityModel and binds each button's callback to
    /// OnItemButtonClick. It then opens the button for page, or the first button when page is None
    /// or has no button. Example: the list holds Lottery and FishShop and page is SharePage, so
    /// FindIndex returns -1, index becomes 0, and Lottery opens.
    /// </summary>
    public void RefreshContent(ActivePageType page, bool sort = true)
    {
        ActiveList = Singleton<ActivityModel>.Instance.getAllActiveList(sort);
        ButtonGroup.DefaultRefresh(ActiveList, delegate(ActiveBtnItem item, TActivityBtnState info)
        {
            item.callBack = OnItemButtonClick;
        }, null, 0);
        // Scrolls the rebuilt list back to its start.
        btnscrollview.ResetPosition();
        int index = 0;
        if (page != ActivePageType.None)
        {
            index = ButtonGroup.CurList.FindIndex((ActiveBtnItem t) => t.Page == page);
            if (index < 0) index = 0;
        }
        OnItemButtonClick(ButtonGroup.CurList[index]);
    }

    /// <summary>
    /// Unlike RefreshContent, this keeps the current buttons and does nothing when page has no
    /// button.
    /// </summary>
    public void MoveToPage(ActivePageType page)
    {
        int index = ButtonGroup.CurList.FindIndex((ActiveBtnItem t) => t.Page == page);
        if (index < 0) return;
        OnItemButtonClick(ButtonGroup.CurList[index]);
    }

    /// <summary>
    /// Refreshes the first page that is built and active, checked in this fixed order. CloseOtherUI
    /// sets IsActive to true on no more than one page. The button red dots are refreshed even when
    /// no page is active.
    /// </summary>
    public void RefreshCurOpenPage()
    {
        if (lotteryPage != null && lotteryPage.IsActive) lotteryPage.RefreshContent();
        else if (fishShopPage != null && fishShopPage.IsActive) fishShopPage.RefreshContent();
        else if (rechargePage != null && rechargePage.IsActive) rechargePage.RefreshContent();
        else if (sevenDayPage != null && sevenDayPage.IsActive) sevenDayPage.RefreshContent();
        else if (everyDayPage != null && everyDayPage.IsActive) everyDayPage.RefreshContent();
        else if (sharePage != null && sharePage.IsActive) sharePage.RefreshContent();
        else if (monthCardPage != null && monthCardPage.IsActive) monthCardPage.RefreshContent();
        else if (sevenNewYearPage != null && sevenNewYearPage.IsActive) sevenNewYearPage.RefreshContent();
        else if (newYearSkinPage != null && newYearSkinPage.IsActive) newYearSkinPage.RefreshContent();
        else if (groupGiftPage != null && groupGiftPage.IsActive) groupGiftPage.RefreshContent();
        else if (newProductsPage != null && newProductsPage.IsActive) newProductsPage.RefreshContent();
        RefreshButtonRedPt();
    }

    /// <summary>
    /// itemBtn is set before dispatch because both CheckActiveCanOpen and the IsChosen guard in
    /// each reply compare against it. A page type with no case only updates itemBtn.
    /// </summary>
    public void OnItemButtonClick(ActiveBtnItem item)
    {
        itemBtn = item;
        switch (item.Page)
        {
            //幸运转盘
            case ActivePageType.LotteryPage:
                RefreshLotteryPage(succeedCall);
                break;
            //鱼竿商店
            case ActivePageType.FishShopPage:
                RefreshFishShopPage(succeedCall);
                break;
            //每日充值
            case ActivePageType.RechargePage:
                RefreshRechargePage(succeedCall);
                break;
            //七日登录
            case ActivePageType.SevenDayPage:
                RefreshSevenDayPage(succeedCall);
                break;
            //每日签到
            case ActivePageType.EveryDayPage:
                RefreshEveryDayPage(succeedCall);
                break;
            //每日分享
            case ActivePageType.SharePage:
                RefreshSharePage(succeedCall);
                break;
            //月卡兑入
            case ActivePageType.VipPage:
                // The VipPage button is served by monthCardPage.
                RefreshMonthCardPage(succeedCall);
                break;
            //开春七日礼
            case ActivePageType.SevenNewYearPage:
                RefreshSevenNewYearPage(succeedCall);
                break;
            //开春特惠
            case ActivePageType.NewYearSkinPage:
                RefreshNewYearSkinPage(succeedCall);
                break;
            //抢购
            case ActivePageType.GroupGiftPage:
                RefreshGroupGiftPage(succeedCall);
                break;
            //推荐新品
            case ActivePageType.NewProductsPage:
                RefreshNewProductsPage(succeedCall);
                break;
        }
    }

    /// <summary>
    /// Refreshes the chosen button's page without a callback, so nothing is reselected. It needs
    /// itemBtn set and that page's field built.
    /// </summary>
    public void RefreshContent()
    {
        switch (itemBtn.Page)
        {
            //幸运转盘
            case ActivePageType.LotteryPage:
                lotteryPage.RefreshContent();
                break;
            //鱼竿商店
            case ActivePageType.FishShopPage:
                fishShopPage.RefreshContent();
                break;
            //每日充值
            case ActivePageType.RechargePage:
                rechargePage.RefreshContent();
                break;
            //七日登录
            case ActivePageType.SevenDayPage:
                sevenDayPage.RefreshContent();
                break;
            //每日签到
            case ActivePageType.EveryDayPage:
                everyDayPage.RefreshContent();
                break;
            //每日分享
            case ActivePageType.SharePage:
                sharePage.RefreshContent();
                break;
            //月卡兑入
            case ActivePageType.VipPage:
                monthCardPage.RefreshContent();
                break;
            //开春七日礼
            case ActivePageType.SevenNewYearPage:
                sevenNewYearPage.RefreshContent();
                break;
            //开春特惠
            case ActivePageType.NewYearSkinPage:
                newYearSkinPage.RefreshContent();
                break;
            //抢购
            case ActivePageType.GroupGiftPage:
                groupGiftPage.RefreshContent();
                break;
            //推荐新品
            case ActivePageType.NewProductsPage:
                newProductsPage.RefreshContent();
                break;
        }
    }

    /// <summary>
    /// Only the fish shop page has a position reset; itemBtn must be set.
    /// </summary>
    public void ResetPosition()
    {
        if (itemBtn.Page == ActivePageType.FishShopPage)
        {
            fishShopPage.ResetPosition();
        }
    }

    /// <summary>
    /// Runs once the chosen page has finished its own refresh. Hiding the other pages comes first,
    /// so one page is left active. CurShowPage is set next, so Update starts ticking this page.
    /// After that the button is selected and the panel becomes visible.
    /// </summary>
    void succeedCall()
    {
        CloseOtherUI(itemBtn.Page);
        ResetPosition();
        CurShowPage = itemBtn.Page;
        ButtonGroup.setSelectItem(itemBtn);
        RefreshButtonRedPt();
        panel.alpha = 1;
        // The idle effect appears 0.2 s later, unless the view has closed by then.
        DataManager.instant.DelayFuncHandle(0.2f, () => { if (IsOpen) effect.SetActive(true); });
    }

    public void RefreshButtonRedPt()
    {
        foreach (ActiveBtnItem btn in ButtonGroup.CurList)
        {
            btn.RefreshRedPt();
        }
    }

    /// <summary>
    /// Sets every built page's IsActive to whether it matches idx, so passing None hides them all.
    /// Pages that are not built yet are skipped.
    /// </summary>
    public void CloseOtherUI(ActivePageType idx)
    {
        if (lotteryPage != null) lotteryPage.IsActive = idx == ActivePageType.LotteryPage;
        if (fishShopPage != null) fishShopPage.IsActive = idx == ActivePageType.FishShopPage;
        if (rechargePage != null) rechargePage.IsActive = idx == ActivePageType.RechargePage;
        if (sevenDayPage != null) sevenDayPage.IsActive = idx == ActivePageType.SevenDayPage;
        if (everyDayPage != null) everyDayPage.IsActive = idx == ActivePageType.EveryDayPage;
        if (sharePage != null) sharePage.IsActive = idx == ActivePageType.SharePage;
        if (monthCardPage != null) monthCardPage.IsActive = idx == ActivePageType.VipPage;
        if (sevenNewYearPage != null) sevenNewYearPage.IsActive = idx == ActivePageType.SevenNewYearPage;
        if (newYearSkinPage != null) newYearSkinPage.IsActive = idx == ActivePageType.NewYearSkinPage;
        if (groupGiftPage != null) groupGiftPage.IsActive = idx == ActivePageType.GroupGiftPage;
        if (newProductsPage != null) newProductsPage.IsActive = idx == ActivePageType.NewProductsPage;
    }

    /// <summary>
    /// Returns false when no button is chosen, the chosen button has no tActiveBtns, or page is not
    /// the chosen button's page, so a Refresh method called for another page does nothing. If
    /// ActivityModel reports the activity closed, an alert is shown and false is returned.
    /// </summary>
    public bool CheckActiveCanOpen(ActivePageType page)
    {
        if (itemBtn == null || itemBtn.tActiveBtns == null || itemBtn.Page != page)
        {
            return false;
        }
        if (!Singleton<ActivityModel>.Instance.CheckActiveIsOpen((int)page))
        {
            DebugManager.AlertMsg("功能正在施工中...", true);
            return false;
        }
        return true;
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // Closing is ignored while CanClick says clicks are blocked.
        if (!CanClick())
        {
            return;
        }
        if (obj.Equals(Button_Close))
        {
            CloseUI();
        }
    }

    /// <summary>
    /// Only a page registered in pageDict is ticked, so a page still waiting on its reply gets no
    /// Update.
    /// </summary>
    public override void Update()
    {
        base.Update();
        if (pageDict.ContainsKey(CurShowPage))
            pageDict[CurShowPage].Update();
    }

    /// <summary>
    /// Clearing itemBtn here also makes IsChosen fail, so replies that arrive after the view is
    /// disabled are dropped.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        clearData();
    }

    /// <summary>
    /// clearData must run before DestroyChild: DestroyChild empties pageDict, and after that the
    /// registered pages would get no CloseUI.
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();
        clearData();
        DestroyChild();
    }

    /// <summary>
    /// Closes and deactivates every registered page and hides the panel and the effect, so nothing
    /// shows again until a later succeedCall.
    /// </summary>
    void clearData()
    {
        CurShowPage = ActivePageType.None;
        itemBtn = null;
        foreach (AItemBase item in pageDict.Values)
        {
            item.CloseUI();
            item.IsActive = false;
        }
        panel.alpha = 0;
        effect.SetActive(false);
    }

    /// <summary>
    /// Gives the page objects, those still waiting on their data too, back to the preload pool,
    /// then drops every reference so the next open builds fresh pages.
    /// </summary>
    void DestroyChild()
    {
        // A fresh array of all eleven fields; unbuilt (null) pages are skipped.
        foreach (AItemBase item in new AItemBase[] { lotteryPage, fishShopPage, rechargePage, sevenDayPage, everyDayPage, sharePage, monthCardPage, sevenNewYearPage, newYearSkinPage, groupGiftPage, newProductsPage })
        {
            if (item != null)
                MonoSingleton<PreLoadMgr>.Instance.PutPreInstUI(item.Trans);
        }
        lotteryPage = null;
        fishShopPage = null;
        rechargePage = null;
        sevenDayPage = null;
        everyDayPage = null;
        sharePage = null;
        monthCardPage = null;
        sevenNewYearPage = null;
        newYearSkinPage = null;
        groupGiftPage = null;
        newProductsPage = null;
        pageDict.Clear();
    }

    /// <summary>
    /// A page's data that comes back once the view is closed or another page is picked is dropped.
    /// </summary>
    bool IsChosen(ActivePageType page)
    {
        return itemBtn != null && itemBtn.Page == page;
    }

    /// <summary>
    /// A type already present is not added again. The page fields are reused, so a repeat click
    /// would register the same object.
    /// </summary>
    void AddToDict(ActivePageType type, AItemBase page)
    {
        if (!pageDict.ContainsKey(type))
            pageDict.Add(type, page);
    }

    /// <summary>
    /// Each Refresh method follows the same steps. It checks the activity can open, builds the page
    /// hidden on first use, and requests data. When the reply comes back it checks the page is
    /// still chosen, registers the page and refreshes it. The page becomes visible only when
    /// succeedCall's CloseOtherUI runs.
    /// </summary>
    void RefreshLotteryPage(Action callBack)
    {
        if (!CheckActiveCanOpen(ActivePageType.LotteryPage))
        {
            return;
        }
        if (lotteryPage == null)
        {
            lotteryPage = MonoSingleton<PreLoadMgr>.Instance.GetPreUIBindClass<LotteryPage>(parent.transform, "Active_LotteryPage");
            lotteryPage.IsActive = false;
        }
        // The request is sent on every click, even when the page is already built, so the data is
        // fetched again each time.
        Singleton<NetMsgControl>.Instance.RequestActiveLotteryData(delegate
        {
            if (!IsChosen(ActivePageType.LotteryPage)) return;
            AddToDict(ActivePageType.LotteryPage, lotteryPage);
            lotteryPage.RefreshContent(callBack);
        });
    }
    void RefreshFishShopPage(Action callBack)
    {
        if (!CheckActiveCanOpen(ActivePageType.FishShopPage))
        {
            return;
        }
        if (fishShopPage == null)
        {
            fishShopPage = MonoSingleton<PreLoadMgr>.Instance.GetPreUIBindClass<FishShopView>(parent.transform, "Active_FishShopPage");
            fishShopPage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestActiveFishShop(delegate
        {
            if (!IsChosen(ActivePageType.FishShopPage)) return;
            AddToDict(ActivePageType.FishShopPage, fishShopPage);
            fishShopPage.RefreshContent(callBack);
        });
    }
    void RefreshRechargePage(Action callBack)
    {
        if (!CheckActiveCanOpen(ActivePageType.RechargePage))
        {
            return;
        }
        if (rechargePage == null)
        {
            rechargePage = MonoSingleton<PreLoadMgr>.Instance.GetPreUIBindClass<ActiveEveryDayRechargeView>(parent.transform, "Active_EveryDayRecharge");
            rechargePage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestDayRechargeActivity(delegate
        {
            if (!IsChosen(ActivePageType.RechargePage)) return;
            AddToDict(ActivePageType.RechargePage, rechargePage);
            rechargePage.RefreshContent(callBack);
        });
    }
    void RefreshSevenDayPage(Action callBack)
    {
        if (!CheckActiveCanOpen(ActivePageType.SevenDayPage))
        {
            return;
        }
        if (sevenDayPage == null)
        {
            sevenDayPage = MonoSingleton<PreLoadMgr>.Instance.GetPreUIBindClass<SevenDayPage>(parent.transform, "Active_SevenDayPage");
            sevenDayPage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestActiveSevenDays(delegate
        {
            if (!IsChosen(ActivePageType.SevenDayPage)) return;
            AddToDict(ActivePageType.SevenDayPage, sevenDayPage);
            sevenDayPage.RefreshContent(callBack);
        });
    }
    void RefreshEveryDayPage(Action callBack)
    {
        if (!CheckActiveCanOpen(ActivePageType.EveryDayPage))
        {
            return;
        }
        if (everyDayPage == null)
        {
            everyDayPage = MonoSingleton<PreLoadMgr>.Instance.GetPreUIBindClass<EveryDayPage>(parent.transform, "Active_EveryDayPage");
            everyDayPage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestActiveDaySignIn(delegate
        {
            if (!IsChosen(ActivePageType.EveryDayPage)) return;
            AddToDict(ActivePageType.EveryDayPage, everyDayPage);
            everyDayPage.RefreshContent(callBack);
        });
    }
    void RefreshSharePage(Action callBack)
    {
        if (!CheckActiveCanOpen(ActivePageType.SharePage))
        {
            return;
        }
        if (sharePage == null)
        {
            sharePage = MonoSingleton<PreLoadMgr>.Instance.GetPreUIBindClass<SharePage>(parent.transform, "Active_SharePage");
            sharePage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestActivityShareInfo(delegate
        {
            if (!IsChosen(ActivePageType.SharePage)) return;
            AddToDict(ActivePageType.SharePage, sharePage);
            sharePage.RefreshContent(callBack);
        });
    }
    void RefreshMonthCardPage(Action callBack)
    {
        if (!CheckActiveCanOpen(ActivePageType.VipPage))
        {
            return;
        }
        if (monthCardPage == null)
        {
            monthCardPage = MonoSingleton<PreLoadMgr>.Instance.GetPreUIBindClass<MonthCardPage>(parent.transform, "Active_MonthCardPage");
            monthCardPage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestActiveVip(delegate
        {
            if (!IsChosen(ActivePageType.VipPage)) return;
            AddToDict(ActivePageType.VipPage, monthCardPage);
            monthCardPage.RefreshContent(callBack);
        });
    }
    void RefreshSevenNewYearPage(Action callBack)
    {
        if (!CheckActiveCanOpen(ActivePageType.SevenNewYearPage))
        {
            return;
        }
        if (sevenNewYearPage == null)
        {
            sevenNewYearPage = MonoSingleton<PreLoadMgr>.Instance.GetPreUIBindClass<SevenNewYearPage>(parent.transform, "Active_SevenNewYearPage");
            sevenNewYearPage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestActiveNewYear(delegate
        {
            if (!IsChosen(ActivePageType.SevenNewYearPage)) return;
            AddToDict(ActivePageType.SevenNewYearPage, sevenNewYearPage);
            sevenNewYearPage.RefreshContent(callBack);
        });
    }
    void RefreshNewYearSkinPage(Action callBack)
    {
        if (!CheckActiveCanOpen(ActivePageType.NewYearSkinPage))
        {
            return;
        }
        if (newYearSkinPage == null)
        {
            newYearSkinPage = MonoSingleton<PreLoadMgr>.Instance.GetPreUIBindClass<NewYearSkinPage>(parent.transform, "Active_NewYearSkinPage");
            newYearSkinPage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestNewYearSkin(delegate
        {
            if (!IsChosen(ActivePageType.NewYearSkinPage)) return;
            AddToDict(ActivePageType.NewYearSkinPage, newYearSkinPage);
            newYearSkinPage.RefreshContent(callBack);
        });
    }
    void RefreshGroupGiftPage(Action callBack)
    {
        if (!CheckActiveCanOpen(ActivePageType.GroupGiftPage))
        {
            return;
        }
        if (groupGiftPage == null)
        {
            groupGiftPage = MonoSingleton<PreLoadMgr>.Instance.GetPreUIBindClass<GroupGiftPage>(parent.transform, "Active_GroupGiftPage");
            groupGiftPage.IsActive = false;
        }
        // This page sends no server request here; it is registered and refreshed as soon as it is
        // clicked.
        AddToDict(ActivePageType.GroupGiftPage, groupGiftPage);
        groupGiftPage.RefreshContent(callBack);
    }
    void RefreshNewProductsPage(Action callBack)
    {
        if (!CheckActiveCanOpen(ActivePageType.NewProductsPage))
        {
            return;
        }
        if (newProductsPage == null)
        {
            newProductsPage = MonoSingleton<PreLoadMgr>.Instance.GetPreUIBindClass<NewProductsPage>(parent.transform, "Active_NewProductsPage");
            newProductsPage.IsActive = false;
        }
        // Like the group gift page, this one is registered and refreshed at once, without a
        // request.
        AddToDict(ActivePageType.NewProductsPage, newProductsPage);
        newProductsPage.RefreshContent(callBack);
    }

    /// <summary>
    /// Relabels only the active page, found in the same order as RefreshCurOpenPage, and then every
    /// button.
    /// </summary>
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        if (lotteryPage != null && lotteryPage.IsActive) lotteryPage.RefreshLabel();
        else if (fishShopPage != null && fishShopPage.IsActive) fishShopPage.RefreshLabel();
        else if (rechargePage != null && rechargePage.IsActive) rechargePage.RefreshLabel();
        else if (sevenDayPage != null && sevenDayPage.IsActive) sevenDayPage.RefreshLabel();
        else if (everyDayPage != null && everyDayPage.IsActive) everyDayPage.RefreshLabel();
        else if (sharePage != null && sharePage.IsActive) sharePage.RefreshLabel();
        else if (monthCardPage != null && monthCardPage.IsActive) monthCardPage.RefreshLabel();
        else if (sevenNewYearPage != null && sevenNewYearPage.IsActive) sevenNewYearPage.RefreshLabel();
        else if (newYearSkinPage != null && newYearSkinPage.IsActive) newYearSkinPage.RefreshLabel();
        else if (groupGiftPage != null && groupGiftPage.IsActive) groupGiftPage.RefreshLabel();
        else if (newProductsPage != null && newProductsPage.IsActive) newProductsPage.RefreshLabel();
        ButtonGroup.RefreshLabel();
    }
}
