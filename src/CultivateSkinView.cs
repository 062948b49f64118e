/*
 * Shows the skins available for one guardian element as selectable list items, and also provides a
 * reconnect dialog. CultivateSkinView builds the list from an ElementDataInfo, wires each
 * CultivateSkinItem's click back to its own selection logic, and sends the element info to the
 * items. Each item takes its TSkin through Refresh and then the element through getPara. From
 * these it works out ownership, lock and use state, labels, purchase masks and a 3D model.
 * Pressing the buy-and-use button either requests use of the skin, buys it and then uses it, or
 * routes to another panel, depending on the skin's buyType. DisConnectView is separate: it raises
 * itself above other panels, clears pending mode orders, and asks the game manager to reconnect
 * when its button is pressed.
 */
using System.Collections.Generic;
using UnityEngine;
using Message;
using LitJson;
using System;


/// <summary>
/// One entry in the skin list; tSkin must be assigned through Refresh before getPara runs, because
/// getPara reads it immediately.
/// </summary>
public class CultivateSkinItem : ASelectItemBase
{


    private UILabel Label_Name;//皮肤名字
    private UILabel Label_Des;//皮肤描述
    private UILabel Label_oneLine;//属性
    private UISprite Sprite_Buy;
    private UISprite Sprite_title;
    private UISprite Sprite_payIcon;
    private UILabel Label_Buy;
    private UILabel Label_get;
    private UILabel Label_TwoLine;
    private UILabel Label_Money;
    private GameObject GObj_BuyAndUse;
    private GameObject GObj_get;
    private UISprite Sprite_quality;
    private UILabel Label_quality;
    private UILabel Label_Hint;
    private GameObject table_buy;
    private GameObject BuyMask1;
    private GameObject BuyMask2;
    private GameObject BuyMask3;
    private GameObject btn_handbook;//图鉴按钮


    private GameObject ModelPos;
    private GameObject gardModel;
    private GameObject Model;
    /// <summary>
    /// ID of the skin whose model is currently built under ModelPos; ShowItemModel compares it with
    /// tSkin.ID to decide whether to rebuild.
    /// </summary>
    private int modelID;
    private int skinID;
    public TSkin tSkin;
    public TElement elemet;
    public ElementDataInfo info;


    public Action<CultivateSkinItem> callBack;
    public Action useSkinCall;


    /// <summary>
    /// Set by getValueInfo and read by the buyType layouts and by showBuyMask, so getValueInfo must
    /// run before either of them.
    /// </summary>
    bool isHave;
    /// <summary>
    /// Reset to false in getValueInfo and set to true only by angelGiftGet.
    /// </summary>
    bool angelGift;
    bool isLock;//自己是否开启这个守护
    bool isUse;//是否正在被使用
    public List<ElementDataInfo> eleList;


    /// <summary>
    /// Binds child widgets by name under this item's transform; any widget missing from the prefab
    /// leaves its field null, and later SetActive calls on it would throw.
    /// </summary>
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_Name = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        Label_Des = UIUtility.GetComponent<UILabel>(Trans, "Label_Des");
        Label_oneLine = UIUtility.GetComponent<UILabel>(Trans, "Label_oneLine");
        Label_Buy = UIUtility.GetComponent<UILabel>(Trans, "Label_Buy");
        Label_quality = UIUtility.GetComponent<UILabel>(Trans, "Label_quality");
        Label_Hint = UIUtility.GetComponent<UILabel>(Trans, "Label_Hint");
        Label_get = UIUtility.GetComponent<UILabel>(Trans, "Label_get");
        Label_TwoLine = UIUtility.GetComponent<UILabel>(Trans, "Label_TwoLine");
        Label_Money = UIUtility.GetComponent<UILabel>(Trans, "Label_Money");
        Sprite_quality = UIUtility.GetComponent<UISprite>(Trans, "Sprite_quality");
        Sprite_payIcon = UIUtility.GetComponent<UISprite>(Trans, "Sprite_payIcon");
        Sprite_Buy = UIUtility.GetComponent<UISprite>(Trans, "Sprite_Buy");
        Sprite_title = UIUtility.GetComponent<UISprite>(Trans, "Sprite_title");


        GObj_BuyAndUse = UIUtility.Control("Sprite_BuyAndUse", m_gameobj);
        GObj_get = UIUtility.Control("Label_get", m_gameobj);
        table_buy = UIUtility.Control("table_buy", m_gameobj);
        btn_handbook = UIUtility.Control("sprite_handbook", m_gameobj);

        ModelPos = UIUtility.Control("ModelPos", m_gameobj);

        BuyMask1 = UIUtility.Control("BuyMask1", m_gameobj);
        BuyMask2 = UIUtility.Control("BuyMask2", m_gameobj);
        BuyMask3 = UIUtility.Control("BuyMask3", m_gameobj);
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        // The item root, the buy button, the obtained label and the handbook button all share
        // OnClick, which tells them apart by the object passed in.
        UIUtility.BindClickEvent(m_gameobj, OnClick, true);
        UIUtility.BindClickEvent(GObj_BuyAndUse, OnClick, true);
        UIUtility.BindClickEvent(GObj_get, OnClick, true);
        UIUtility.BindClickEvent(btn_handbook, OnClick, true);
    }


    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(m_gameobj);
        UIUtility.RemoveClickEvent(GObj_BuyAndUse);
        UIUtility.RemoveClickEvent(GObj_get);
        UIUtility.RemoveClickEvent(btn_handbook);
    }
    /// <summary>
    /// Entry point after the skin is set; order matters because showBuyMask and RefreshContent both
    /// depend on the flags computed by getValueInfo.
    /// </summary>
    public override void getPara(object args)
    {
        base.getPara(args);
        info = args as ElementDataInfo;
        // A skin with rarity 1 and isShow 1 is replaced by the default skin for this element's
        // actionType and current level, so everything below shows that default instead.
        if (tSkin.rarity == 1 && tSkin.isShow == 1)
        {
            tSkin = Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(info.Table.actionType, info.Level);
        }
        getValueInfo();
        showBuyMask();
        RefreshContent();
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);
        tSkin = data as TSkin;
    }


    /// <summary>
    /// Computes isHave, isLock and isUse from the user, element and cultivation singletons for the
    /// current tSkin's actionType.
    /// </summary>
    void getValueInfo()
    {

        List<TSkin> skinList = Singleton<CultivateModel>.Instance.getHavaTSkinListByType(tSkin.actionType);
        // The predicate ignores the list entry when buyType is 1, so such a skin counts as owned
        // whenever the owned list for its type has at least one skin; an empty list gives false.
        isHave = skinList.FindIndex(t => t.ID == tSkin.ID || tSkin.buyType == 1) >= 0;//判断自己是否拥有这个皮肤

        TElement element = Singleton<TSelfElementMgr>.Instance.GetGuardByActionType(tSkin.actionType);
        // Locked while the user's MapLevel is below the guardian's openArenaLv, e.g. MapLevel 4
        // against openArenaLv 5 is locked and 5 against 5 is not.
        isLock = Singleton<UserModel>.Instance.MapLevel < element.openArenaLv;//判断是否有这个守护

        List<int> skinIDs = Singleton<UserModel>.Instance.getAllUseSkin();
        isUse = skinIDs.FindIndex(t => t == tSkin.ID) >= 0;

        eleList = Singleton<ElementModel>.Instance.GetAllElements;
        angelGift = false;
    }

    void RefreshContent()
    {
        UIUtility.Safe_NGUI<UILabel>(ref Label_Name, StrUtil.GetText(tSkin.elementName));
        UIUtility.Safe_NGUI<UILabel>(ref Label_Des, StrUtil.GetText(tSkin.desc));
        if (string.IsNullOrEmpty(tSkin.addAttribute))
        {
            UIUtility.Safe_NGUI<UILabel>(ref Label_oneLine, StrUtil.GetText("无属性加成"));
        }
        else
        {
            Dictionary<int, float> dic = Singleton<CultivateModel>.Instance.getSkinAttrBySkin(tSkin);
            string oneLine = string.Empty;

            // Only the first dictionary entry is formatted because of the break after the switch.
            // Key 1 reads as health and keys 2 and 3 as damage; a value of 0.15 prints as 15.
            foreach (KeyValuePair<int, float> item in dic)
            {
                switch (item.Key)
                {
                    case 1:
                        oneLine += StrUtil.GetText("生命值 +{0}%", (item.Value * 100).ToString("F0"));
                        break;
                    case 2:
                    case 3:
                        oneLine += StrUtil.GetText("伤害 +{0}%", (item.Value * 100).ToString("F0"));
                        break;
                }
                break;
            }
            UIUtility.Safe_NGUI<UILabel>(ref Label_oneLine, oneLine);
        }
        // The "obtained" marker is driven by whether this skin is the element's current useSkin,
        // not by isHave.
        bool isUsing = info.useSkin == tSkin.ID;
        GObj_get.SetActive(isUsing);
        setItemQuality();
        setStateByUse();
        ShowItemModel();

    }


    /// <summary>
    /// buyType 1 is unlocked through the guardian, 2 is bought with diamonds, and 3 to 6 share the
    /// gift layout. Any other value changes no labels, so the item keeps whatever the prefab or an
    /// earlier refresh left.
    /// </summary>
    void setStateByUse()
    {
        switch (tSkin.buyType)
        {
            case 1:
                deblockingGet();
                break;
            case 2:
                diamondGet();
                break;
            case 3:
                angelGiftGet();
                break;
            case 4:
                angelGiftGet();
                break;
            case 5:
                angelGiftGet();
                break;
            case 6:
                angelGiftGet();
                break;
        }
    }

    void deblockingGet()
    {
        // The hint offers "enable" only when the skin is owned and the guardian is not locked;
        // every other combination points to unlocking the guardian.
        string hint = isHave && !isLock ? StrUtil.GetText("启用皮肤") : StrUtil.GetText("去解锁守卫");
        Label_get.gameObject.SetActive(isHave);
        // The "unlock guardian to obtain" line appears only when the skin is not owned and the
        // guardian is still locked.
        bool canDoTable = !isHave && isLock;
        UIUtility.Safe_NGUI<UILabel>(ref Label_TwoLine, StrUtil.GetText("解锁守卫获得"));
        Label_TwoLine.gameObject.SetActive(canDoTable);
        Sprite_Buy.gameObject.SetActive(!isHave);
        table_buy.SetActive(!isHave);
        UIUtility.Safe_NGUI<UILabel>(ref Label_Hint, hint);
        UIUtility.Safe_NGUI<UILabel>(ref Label_get, StrUtil.GetText("已获得"));
    }


    void diamondGet()
    {
        // buyTypePar holds the price text for diamond skins and is written to Label_Money
        // unchanged.
        UIUtility.Safe_NGUI<UILabel>(ref Label_Money, tSkin.buyTypePar);
        Label_get.gameObject.SetActive(isHave);
        Label_TwoLine.gameObject.SetActive(false);
        Sprite_Buy.gameObject.SetActive(!isHave);
        table_buy.SetActive(!isHave);
        string hint = isHave && !isLock ? StrUtil.GetText("启用皮肤") : StrUtil.GetText("购买并启用");
        UIUtility.Safe_NGUI<UILabel>(ref Label_Hint, hint);
        UIUtility.Safe_NGUI<UILabel>(ref Label_get, StrUtil.GetText("已获得"));
    }


    void angelGiftGet()
    {
        angelGift = true;
        // For gift skins buyTypePar is a text key describing where to get the skin, and it is
        // shown only while the skin is not owned.
        UIUtility.Safe_NGUI<UILabel>(ref Label_TwoLine, StrUtil.GetText(tSkin.buyTypePar));
        Label_get.gameObject.SetActive(isHave);
        Label_TwoLine.gameObject.SetActive(!isHave);
        Sprite_Buy.gameObject.SetActive(!isHave);
        table_buy.SetActive(false);
        string hint = isHave && !isLock ? StrUtil.GetText("启用皮肤") : StrUtil.GetText("去获取");
        UIUtility.Safe_NGUI<UILabel>(ref Label_Hint, hint);
        UIUtility.Safe_NGUI<UILabel>(ref Label_get, StrUtil.GetText("已获得"));
    }

    /// <summary>
    /// All rarity visuals come from GameConst.QUALITY. The quality badge is hidden for rarity 1 or
    /// lower, and Sprite_Buy and Sprite_title use the same title sprite.
    /// </summary>
    void setItemQuality()
    {
        UIUtility.Safe_NGUI<UISprite>(ref Sprite_quality, GameConst.QUALITY.getIconPathByRarity(tSkin.rarity));
        UIUtility.Safe_NGUI<UILabel>(ref Label_quality, GameConst.QUALITY.getQualityNameByRarity(tSkin.rarity));
        UIUtility.Safe_NGUI<UISprite>(ref Sprite_Buy, GameConst.QUALITY.getTitleSpritePathByRarity(tSkin.rarity));
        UIUtility.Safe_NGUI<UISprite>(ref Sprite_title, GameConst.QUALITY.getTitleSpritePathByRarity(tSkin.rarity));
        Label_quality.effectColor = GameConst.QUALITY.getLabelEffectColor(tSkin.rarity);
        Label_TwoLine.effectColor = GameConst.QUALITY.getLabelEffectColor(tSkin.rarity);
        Label_Name.effectColor = GameConst.QUALITY.getLabelEffectColor(tSkin.rarity);
        Sprite_quality.gameObject.SetActive(tSkin.rarity > 1);
    }


    /// <summary>
    /// Rebuilds the model only when the skin changed or the previous model was destroyed; otherwise
    /// the existing instance is simply reactivated.
    /// </summary>
    void ShowItemModel()
    {
        // modelID starts at 0, so the first call for any nonzero skin ID runs DestroyModel, which
        // does nothing while gardModel is still null.
        if (modelID != tSkin.ID)
        {
            modelID = tSkin.ID;
            DestroyModel();
        }

        if (gardModel == null)
        {
            GameConst.Element.InstantElement(tSkin, ModelPos.transform, false, out gardModel, out Model);
            // The idle effect inside the instantiated model is switched off for the list preview.
            GameObject effect = UIUtility.Control("IdleEffect", Model);
            if (effect != null)
            {
                effect.SetActive(false);
            }
        }
        if (Model != null)
        {
            Model.SetActive(true);
        }
    }

    /// <summary>
    /// The three masks are mutually exclusive: owned rarity 1 or lower shows mask 1, unowned above
    /// 1 shows mask 2, owned above 1 shows mask 3. An unowned skin of rarity 1 or lower shows none.
    /// </summary>
    void showBuyMask()
    {
        BuyMask1.SetActive(isHave && tSkin.rarity <= 1);
        BuyMask2.SetActive(!isHave && tSkin.rarity > 1);
        BuyMask3.SetActive(isHave && tSkin.rarity > 1);
    }

    public override void InSelect()
    {
        base.InSelect();
        GObj_BuyAndUse.SetActive(true);
        // While selected, the handbook collider is disabled so taps on that area do not open the
        // handbook; NoSelect turns it back on.
        btn_handbook.GetComponent<BoxCollider>().enabled = false;
    }

    public override void NoSelect()
    {
        base.NoSelect();
        GObj_BuyAndUse.SetActive(false);
        btn_handbook.GetComponent<BoxCollider>().enabled = true;

    }

    /// <summary>
    /// Ownership is read again from CultivateModel at click time rather than from isHave. Owned
    /// skins and buyType 1 are used directly, unowned diamond skins are bought and then used, and
    /// unowned buyType 3 to 6 go to GoToGet.
    /// </summary>
    void ByAndUse()
    {
        bool alreadBy = Singleton<CultivateModel>.Instance.isHava(tSkin.ID);
        if (tSkin.buyType == 1 || alreadBy)
        {
            UserSkin();
        }
        else if (tSkin.buyType == 2 && !alreadBy)
        {
            BuyAndSkin();
        }
        else if (tSkin.buyType == 3 && !alreadBy)
        {
            GoToGet();
        }
        else if (tSkin.buyType == 4 && !alreadBy)
        {
            GoToGet();
        }
        else if (tSkin.buyType == 5 && !alreadBy)
        {
            GoToGet();
        }
        else if (tSkin.buyType == 6 && !alreadBy)
        {
            GoToGet();
        }
    }


    void UserSkin()
    {
        Debug.Log("*********使用皮肤************");
        // Requests that the element identified by info.OnlyId wear this skin; UserSkinCallBack
        // runs when the request reports success.
        Singleton<NetMsgControl>.Instance.RequestUseSkinFunction(info.OnlyId, tSkin.ID, true, UserSkinCallBack);

    }
    void UserSkinCallBack()
    {
        Debug.Log("*********使用皮肤成功************");
        if (useSkinCall != null)
        {
            useSkinCall();
        }
        HomeMode.instant.canControl = true;

        // The close-done callback is assigned before CloseUI so showSkinEvent runs after the panel
        // has finished closing.
        CultivateSkinView.Instance.OnCloseDoneCallBack = (panel) =>
        {
            showSkinEvent();
        };
        Singleton<UIMgr>.Instance.CloseUI(UIPanelName.CultivateSkinView);
    }


    void showSkinEvent()
    {
        Debug.Log("显示特效");
    }

    void BuyAndSkin()
    {
        Debug.Log("***********购买并使用**********");

        // UserSkin runs only from the purchase callback, so using a diamond skin waits until the
        // purchase has been confirmed.
        Singleton<NetMsgControl>.Instance.RequestBuySkinFunction(tSkin.ID, info.OnlyId, () =>
        {
            UserSkin();
        });
    }

    void BuySkinCallBack()
    {
        Debug.Log("***********购买皮肤成功**********");
    }

    void GoToGet()
    {
        Debug.Log("***********去获得**********");
        // buyType 3 keeps this panel open but moves it back with setPanelPos(true), so the shop
        // gift view, refreshed with linkGo, appears over it.
        if (tSkin.buyType == 3)
        {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopGiftsView, (panel) =>
            {
                ShopGiftsView.Instance.RefreshContent(tSkin.linkGo);
            });
            CultivateSkinView.Instance.setPanelPos(true);

        }
        else if (tSkin.buyType == 4)
        {
            // When yesOrNoLink is not 1, or when the new-year activity is not open for buyType 6,
            // buyTypePar is shown as an alert instead of navigating.
            if (tSkin.yesOrNoLink == 1)
            {
                CultivateSkinView.Instance.CloseUI();
                // Each navigation closes this panel and opens the activity center page after a 0.3
                // second delay.
                DataManager.instant.DelayFuncHandle(0.3f, OpenSevenDay);
            }
            else
            {
                DebugManager.AlertMsg(tSkin.buyTypePar);
            }
        }
        else if (tSkin.buyType == 5)
        {
            CultivateSkinView.Instance.CloseUI();
            DataManager.instant.DelayFuncHandle(0.3f, OpenLottery);
        }
        else if (tSkin.buyType == 6)
        {
            if (Singleton<ActivityModel>.Instance.CheckActiveIsOpen((int)ActivePageType.NewYearSkinPage))
            {
                CultivateSkinView.Instance.CloseUI();
                DataManager.instant.DelayFuncHandle(0.3f, OpenBuySkinActive);
            }
            else
            {
                DebugManager.AlertMsg(tSkin.buyTypePar);
            }
        }
    }


    void OpenSevenDay()
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ActiveCenterView, (panel) =>
        {
            ActiveCenterView.Instance.RefreshContent(ActivePageType.SevenDayPage);
        });
    }


    void OpenLottery()
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ActiveCenterView, (panel) =>
        {
            ActiveCenterView.Instance.RefreshContent(ActivePageType.LotteryPage);
        });
    }


    void OpenBuySkinActive()
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ActiveCenterView, (panel) =>
        {
            ActiveCenterView.Instance.RefreshContent(ActivePageType.NewYearSkinPage);
        });
    }
    /// <summary>
    /// The handbook button is checked first. A click on any object other than the buy button,
    /// including the item root and the obtained label, reports the item to the panel for selection;
    /// only the buy button runs ByAndUse.
    /// </summary>
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        Debug.Log("**********选中的一个皮肤*********");
        if (obj.Equals(btn_handbook))
        {
            showHandBook();
        }
        else if (!obj.Equals(GObj_BuyAndUse))
        {
            if (callBack != null)
            {
                callBack(this);
            }
        }
        else if (obj.Equals(GObj_BuyAndUse))
        {
            ByAndUse();
        }
    }

    void showHandBook()
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.HandbookView);
        // Opened with the element's table row and the current skin; the 1 and false arguments are
        // passed to HandbookView unchanged.
        HandbookView.Instance.RefreshPanel(info.Table, tSkin, 1, false);
        HandbookView.Instance.OpenFromUI(true);
    }

    /// <summary>
    /// Destroys the model container; Model is not cleared here, and ShowItemModel builds again on
    /// its next call because gardModel is now null.
    /// </summary>
    public void DestroyModel()
    {
        if (gardModel != null)
        {
            GameObject.Destroy(gardModel);
            gardModel = null;
        }
    }

    /// <summary>
    /// Closing only hides the model so the next RefreshContent can reactivate it without
    /// instantiating again.
    /// </summary>
    public override void CloseUI()
    {
        base.CloseUI();
        if (Model != null)
        {
            Model.SetActive(false);
        }

    }



}
























/// <summary>
/// Popup listing skins for one element; RefreshContent fills it and OnResetPositon places the
/// scroll view.
/// </summary>
public class CultivateSkinView : APanelBase
{

    private GameObject Button_Close;
    private GameObject Mask;
    private UISelectTableGroup<CultivateSkinItem> itemGroup;

    private UIScrollView scrollView;

    private UITable Table;

    private List<TSkin> itemDataList;
    private UILabel title;


    /// <summary>
    /// OnlyId of the element last shown by RefreshContent.
    /// </summary>
    private long olnyID;
    /// <summary>
    /// Public flag: after the first OnResetPositon sets it, later calls only reset the scroll
    /// view's scroll position.
    /// </summary>
    public bool isreset = false;


    public CultivateSkinView()
    {
        isFilm = true;  //使用遮罩
    }

    public static CultivateSkinView Instance
    {
        get { return Singleton<CultivateSkinView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        Button_Close = UIUtility.Control("Button_Close", m_gameobj);
        Mask = UIUtility.Control("Mask", m_gameobj);

        scrollView = UIUtility.GetComponent<UIScrollView>(Trans, "GoodsPanel");
        Table = UIUtility.GetComponent<UITable>(Trans, "BigTable");

        itemGroup = new UISelectTableGroup<CultivateSkinItem>();
        itemGroup.setObj(UIUtility.Control("BigTable", m_gameobj));

        title = UIUtility.GetComponent<UILabel>(Trans, "Label");
        // Init places the panel at the default depth of z = -3000; GoToGet can later move it to
        // -500.
        setPanelPos();
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Close, OnClick, true);
        UIUtility.BindClickEvent(Mask, OnClick, true);
        itemGroup.AddEventListener();
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Close);
        UIUtility.RemoveClickEvent(Mask);
        itemGroup.RemoveEventListener();
    }


    /// <summary>
    /// Looks up the element by the server message's id; the element must already be in
    /// ElementModel, since RefreshContent reads info without a null check.
    /// </summary>
    public void RefreshByServer(ElementInfo msg)
    {
        ElementDataInfo info = Singleton<ElementModel>.Instance.GetElementInfoById(msg.id);
        RefreshContent(info);
        OnResetPositon();
    }

    public void RefreshContent(ElementDataInfo info)
    {
        olnyID = info.OnlyId;

        // The list is rebuilt on every call and holds exactly one entry, the skin the element is
        // currently using.
        itemDataList = new List<TSkin>();

        TSkin skin = Singleton<CultivateModel>.Instance.getTSkinByID(info.useSkin);
        itemDataList.Add(skin);


        // Each item's callBack is set to ItemOnClick so item clicks come back here for selection.
        itemGroup.DefaultRefresh(itemDataList, (item, value) =>
        {
            item.callBack = ItemOnClick;
        });
        // getPara on each item reads tSkin, so the skins must be in place before the element info
        // is sent.
        itemGroup.sendPara(info);


        setItemSelect(info.useSkin);
        RefreshLabel();
    }


    public void OnResetPositon()
    {
        if (!isreset)
        {
            // pixSizeAdjustment converts screen pixels to NGUI units; with activeHeight 720 on a
            // 1080-pixel-high screen it is 2/3, so a 1920-pixel width becomes 1280 and the list is
            // placed at x = -640.
            float pixSizeAdjustment = (float)Trans.GetComponentInParent<UIRoot>().activeHeight / Screen.height;
            int width = Mathf.CeilToInt(Screen.width * pixSizeAdjustment);
            // The scroll view is placed at the left screen edge, 270 units up.
            scrollView.transform.localPosition = new Vector3(-width/2f, 270, 0);
            isreset = true;

        }
        else
        {
            scrollView.ResetPosition();
        }


    }

    public void ItemOnClick(CultivateSkinItem item)
    {
        setItemSelect(item.tSkin.ID);
    }

    void setItemSelect(int id)
    {
        // Selection is applied only when the skin is in the data list and the group has created at
        // least that many items; the table is repositioned either way.
        int index = itemDataList.FindIndex(t => t.ID == id);
        if (index != -1 && itemGroup.CurList.Count > index)
        {
            itemGroup.SelectItemIndex = index;
        }
        Table.Reposition();
    }

    public void setPanelPos(bool isLow = false)
    {
        // isLow puts the panel at z = -500 instead of -3000.
        Trans.localPosition = new Vector3(0, 0, isLow ? -500 : -3000);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (obj.Equals(Button_Close) || obj.Equals(Mask))
        {
            CloseUI();
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();
        // Clearing the selection before closing the items means the next opening starts with
        // nothing selected until setItemSelect runs.
        itemGroup.setSelectItem(null);
        itemGroup.CloseUI();
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI<UILabel>(ref title, StrUtil.GetText("皮肤"));
    }
}
















/// <summary>
/// Reconnect prompt: Refresh raises it to depth 9999, and its single button asks the game manager
/// to reconnect.
/// </summary>
public class DisConnectView : APanelBase
{
    private GameObject CommonBtn;
    private UIPanel panel;
    private UILabel label_title;

    private UILabel label_desc;
    //按钮
    private UILabel label_btn;

    /// <summary>
    /// Passed to ShowGameConnect on click; set by RefreshContent and true until then.
    /// </summary>
    private bool showTips = true;

    public DisConnectView()
    {
        isFilm = true;                  //使用遮罩
    }

    public static DisConnectView Instance
    {
        get { return Singleton<DisConnectView>.Instance; }
    }

    //查找组件
    public override void Init()
    {
        base.Init();
        CommonBtn = Control("CommonBtn");
        label_title = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");
        label_desc = UIUtility.GetComponent<UILabel>(Trans, "WordLabel");
        label_btn = UIUtility.GetComponent<UILabel>(Trans, "Label_Common");

        panel = Trans.GetComponent<UIPanel>();
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(CommonBtn, OnClick, true);
    }
    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(CommonBtn);
    }
    public override void Refresh()
    {
        base.Refresh();
        panel.depth = 9999;
        RefreshLabel();
    }

    /// <summary>
    /// Also clears any orders queued on the current mode, if one exists.
    /// </summary>
    public void RefreshContent(bool showTips = true)
    {
        this.showTips = showTips;
        if (ModeManager.instant.currentMode != null)
        {
            ModeManager.instant.currentMode.orders.Clear();
        }
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI<UILabel>(ref label_title, StrUtil.GetText("断线重连"));
        UIUtility.Safe_NGUI<UILabel>(ref label_desc, StrUtil.GetText("你与服务器断开了连接，点击重试"));
        UIUtility.Safe_NGUI<UILabel>(ref label_btn, StrUtil.GetText("重新连接"));
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // The depth is lowered to 800 before reconnecting, undoing the 9999 from Refresh.
        panel.depth = 800;
        GameManager.instance.ShowGameConnect(showTips);
    }
}
