/*
 * Builds the shop's treasure page: ShopTreasureView lists every TTreasure from ShopModel, sorted
 * by its sort value, in a UISelectTableGroup of ShopTreasureItem rows. Each row fills itself from
 * its TTreasure, with a separate layout for advertisement items and for paid items. A row click
 * reports back through callBack so the view can mark it selected, and only the selected row shows
 * its buy button. The buy button either starts a platform payment or plays an advertisement and
 * then asks the server for the reward.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Logic;


/// <summary>
/// 商城，宝藏界面条目 <para/>
/// </summary>
public class ShopTreasureItem : ASelectItemBase
{
    private UISprite Sprite_bg;
    private UILabel Label_SkinName;
    private UILabel Label_SkinDes;

    private UILabel Label_oneLeft;
    private UILabel Label_oneRight;

    private UILabel Label_twoLeft;
    private UILabel Label_twoRight;

    private UISprite Sprite_oneLine;
    private UISprite Sprite_twoLine;

    private UITable table_oneLine;
    private UITable table_twoLine;

    private UILabel Label_get;
    private UISprite sprite_icon;
    /// <summary>
    /// The icon's starting local position, captured once in setObj. Each refresh puts the icon back
    /// here before any shift, so reused rows do not drift further right every time.
    /// </summary>
    private Vector3 iconPos;
    private UISprite sprite_icon1;
    private UISprite Sprite_ds1;

    private UISprite sprite_btn;

    private GameObject btn_recharge;
    private UILabel Label_recharge;

    private GameObject point;

    #region 定制模型
    private GameObject gardModel;
    private Transform Model;
    private Material material;
    #endregion
    private UILabel Label_zk;
    private GameObject sprite_handbook;

    private int modelID;
    private int DimNum;


    /// <summary>
    /// Taken from the GameObject's name on click and used by the view as the selection index.
    /// </summary>
    public int Itemidx;
    public TTreasure tTreasure;
    /// <summary>
    /// Set by ShopTreasureView.RefreshContent to ItemOnClick; invoked when the row itself is
    /// clicked.
    /// </summary>
    public Action<ShopTreasureItem> callBack;

    /// <summary>
    /// Decided in Refresh from buyType, and read by the buy button to choose between advertisement
    /// and payment.
    /// </summary>
    private bool IsAdsItem = false;


    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_SkinName = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        Label_SkinDes = UIUtility.GetComponent<UILabel>(Trans, "Label_Des");

        Label_recharge = UIUtility.GetComponent<UILabel>(Trans, "Label_Hint");

        Label_oneLeft = UIUtility.GetComponent<UILabel>(Trans, "Label_oneLeft");
        Label_oneRight = UIUtility.GetComponent<UILabel>(Trans, "Label_oneRight");

        Label_twoLeft = UIUtility.GetComponent<UILabel>(Trans, "Label_twoLeft");
        Label_twoRight = UIUtility.GetComponent<UILabel>(Trans, "Label_twoRight");

        table_oneLine = UIUtility.GetComponent<UITable>(Trans, "table_oneLine");
        table_twoLine = UIUtility.GetComponent<UITable>(Trans, "table_twoLine");

        Sprite_oneLine = UIUtility.GetComponent<UISprite>(Trans, "Sprite_oneLine");
        Sprite_twoLine = UIUtility.GetComponent<UISprite>(Trans, "Sprite_twoLine");

        sprite_icon = UIUtility.GetComponent<UISprite>(Trans, "sprite_icon");
        iconPos = sprite_icon.transform.localPosition;

        //购买和使用按钮的GameObject
        btn_recharge = UIUtility.Control("Sprite_BuyAndUse", m_gameobj);
        Sprite_ds1 = UIUtility.GetComponent<UISprite>(Trans, "Sprite_ds1");
        //点开可以查看道具所有信息的图鉴
        sprite_handbook = UIUtility.Control("sprite_handbook", m_gameobj);
        Label_zk = UIUtility.GetComponent<UILabel>(Sprite_ds1.transform, "Label_zk");
        sprite_btn = UIUtility.GetComponent<UISprite>(btn_recharge.transform, "Sprite");

        // The handbook object stays hidden; nothing in this class turns it back on.
        sprite_handbook.SetActive(false);
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(m_gameobj, OnClick);
        UIUtility.BindClickEvent(btn_recharge, OnClick);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(m_gameobj);
        UIUtility.RemoveClickEvent(btn_recharge);
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);

        // Data is expected to be a TTreasure; buyType equal to BuyType.Ads chooses the
        // advertisement layout, and any other value chooses the paid layout.
        tTreasure = data as TTreasure;

        this.IsAdsItem = tTreasure.buyType == (int)BuyType.Ads;
        if (IsAdsItem)
        {
            this.RefreshAdsItem();
        }
        else
        {
            this.RefreshNorItem();
        }
    }

    public void RefreshNorItem()
    {
        // For an item in RechargeModel's double-recharge set, the discount badge is hidden and the
        // gain is shown as a single number.
        bool isDoubleItem = Singleton<RechargeModel>.Instance.isDoubleRecharge(tTreasure.ID);
        float bgHeight = 0.65f;
        float btnHeight = 0.65f;

        Sprite_ds1.gameObject.SetActive(!isDoubleItem);
        Sprite_twoLine.gameObject.SetActive(true);
        Label_twoRight.gameObject.SetActive(true);

        //道具名
        UIUtility.Safe_NGUI(ref Label_SkinName, StrUtil.GetText(tTreasure.name));
        //道具描述
        UIUtility.Safe_NGUI(ref Label_SkinDes, StrUtil.GetText(tTreasure.desc));

        //折扣
        if (tTreasure.discount <= 0)//首充卡面额特殊处理
        {
            // A discount of zero or below shows the first-recharge double badge instead of a
            // discount figure.
            UIUtility.Safe_NGUI(ref Sprite_ds1, "common_roseType_bg");
            Label_zk.text = StrUtil.GetText("首充\n双倍");
            Label_zk.effectColor = NGUIMath.HexToColor(0xB43951FF);

        }
        else
        {
            UIUtility.Safe_NGUI(ref Sprite_ds1, "common_blueType_bg");
            // The discount is divided by ten for display, e.g. a discount of 85 shows as 8.5 with
            // the 折 suffix.
            Label_zk.text = StrUtil.GetText("{0}折", tTreasure.discount / 10f);
            Label_zk.effectColor = NGUIMath.HexToColor(0x01266AFF);
        }

        // 图片
        string[] picturePresetArr = tTreasure.picturePreset.Split('|');
        // picturePreset may hold several sprite names separated by '|'; when more than one is
        // present, the second is used and the icon is shifted right of where the item first had it.
        sprite_icon.transform.localPosition = iconPos;
        if (picturePresetArr.Length > 1)
        {
            // Translate moves relative to the current position, which is why localPosition was
            // restored from iconPos just before.
            sprite_icon.transform.Translate(0.1f, 0, 0);
            UIUtility.Safe_NGUI(ref sprite_icon, picturePresetArr[1]);
            sprite_icon.MakePixelPerfect();
        }
        else
        {
            UIUtility.Safe_NGUI(ref sprite_icon, tTreasure.picturePreset);
            sprite_icon.MakePixelPerfect();
        }

        //圆形图片
        string spriteNameIcon = string.Empty;
        string spriteTwoName = string.Empty;
        UIUtility.Safe_NGUI(ref Label_recharge, StrUtil.GetText("确认购买"));
        Label_recharge.effectColor = NGUIMath.HexToColor(0x732012FF);

        // The second line is emptied and hidden here and then filled with the price and shown
        // again below. In the end the paid layout shows the price and the advertisement layout
        // hides it.
        UIUtility.Safe_NGUI(ref Label_twoRight, spriteNameIcon);

        //一行 货币图片，时间文本
        UIUtility.Safe_NGUI(ref Sprite_oneLine, "common_diamond_icon");

        Sprite_twoLine.gameObject.SetActive(false);
        Label_twoRight.gameObject.SetActive(false);

        // contain is split on underscores and its third part is the amount shown. A string with
        // fewer than three parts makes contains[2] throw IndexOutOfRangeException.
        string[] contains = tTreasure.contain.Split('_');
        UIUtility.Safe_NGUI(ref Label_oneLeft, StrUtil.GetText("获得:"));
        // When the item is not a double-recharge item, the amount is shown twice joined by a plus,
        // e.g. a third part of 60 shows as 60+60; otherwise just 60.
        string add_Num = isDoubleItem ? contains[2] : contains[2] + "+" + contains[2];
        UIUtility.Safe_NGUI(ref Label_oneRight, add_Num);

        // The left anchor depends on the amount's length: four or more characters use 45, one or
        // two use 101. Exactly three characters leave the anchor as the last refresh set it.
        if (contains[2].Length > 3)
        {
            //为了处理990Labelright重叠的情况
            Sprite_oneLine.leftAnchor.Set(0, 45f);
            Sprite_oneLine.UpdateAnchors();
        }
        else if (contains[2].Length < 3)
        {
            Sprite_oneLine.leftAnchor.Set(0, 101f);
            Sprite_oneLine.UpdateAnchors();
        }

        //一行 货币图片，时间文本 end
        //条件文本
        UIUtility.Safe_NGUI(ref Label_twoLeft, StrUtil.GetText("购买:"));

        UIUtility.Safe_NGUI(ref Sprite_twoLine, "common_money_icon");
        UIUtility.Safe_NGUI(ref sprite_btn, "common_redWord_btn");
        // The paid layout snaps the price icon at full height, while the advertisement layout
        // keeps 0.65 for it.
        btnHeight = 1.0f;
        UIUtility.Safe_NGUI(ref Label_twoRight, tTreasure.buyTypePar.ToString());
        Sprite_twoLine.gameObject.SetActive(true);
        Label_twoRight.gameObject.SetActive(true);

        UIUtility.Snap_Sprite(sprite_icon, 1f, true);
        UIUtility.Snap_Sprite(Sprite_ds1, 1f);
        UIUtility.Snap_Sprite(Sprite_oneLine, bgHeight);
        UIUtility.Snap_Sprite(Sprite_twoLine, btnHeight);
        UIUtility.Snap_Sprite(sprite_btn, 1f);
        sprite_icon.gameObject.SetActive(true);
        table_oneLine.Reposition();
        table_twoLine.Reposition();

    }

    /// <summary>
    /// Mirrors RefreshNorItem without discount badge, icon shift or price: the gain shows only the
    /// third part of contain, and the second line stays hidden.
    /// </summary>
    public void RefreshAdsItem()
    {
        Sprite_ds1.gameObject.SetActive(false);
        Sprite_twoLine.gameObject.SetActive(true);
        Label_twoRight.gameObject.SetActive(true);

        float bgHeight = 0.65f;
        float btnHeight = 0.65f;

        //道具名
        UIUtility.Safe_NGUI(ref Label_SkinName, StrUtil.GetText(tTreasure.name));
        //道具描述
        UIUtility.Safe_NGUI(ref Label_SkinDes, StrUtil.GetText(tTreasure.desc));

        // 图片
        sprite_icon.transform.localPosition = iconPos;
        UIUtility.Safe_NGUI(ref sprite_icon, tTreasure.picturePreset);
        sprite_icon.MakePixelPerfect();

        //圆形图片
        string spriteNameIcon = string.Empty;
        string spriteTwoName = string.Empty;
        UIUtility.Safe_NGUI(ref Label_recharge, StrUtil.GetText("观影获得"));
        Label_recharge.effectColor = NGUIMath.HexToColor(0x01466EFF);

        UIUtility.Safe_NGUI(ref Label_twoRight, spriteNameIcon);

        //一行 货币图片，时间文本
        UIUtility.Safe_NGUI(ref Sprite_oneLine, "common_diamond_icon");

        Sprite_twoLine.gameObject.SetActive(false);
        Label_twoRight.gameObject.SetActive(false);

        string[] contains = tTreasure.contain.Split('_');

        UIUtility.Safe_NGUI(ref Label_oneLeft, StrUtil.GetText("获得:"));
        UIUtility.Safe_NGUI(ref Label_oneRight, contains[2]);

        if (contains[2].Length > 3)
        {
            //为了处理990Labelright重叠的情况
            Sprite_oneLine.leftAnchor.Set(0, 45f);
            Sprite_oneLine.UpdateAnchors();
        }
        else if (contains[2].Length < 3)
        {
            Sprite_oneLine.leftAnchor.Set(0, 101f);
            Sprite_oneLine.UpdateAnchors();
        }

        //一行 货币图片，时间文本 end
        //条件文本
        UIUtility.Safe_NGUI(ref Label_twoLeft, StrUtil.GetText("观影获得"));

        UIUtility.Safe_NGUI(ref Sprite_twoLine, "common_money_icon");
        // The advertisement row uses the blue button sprite and hides the price line, since
        // nothing is paid.
        UIUtility.Safe_NGUI(ref sprite_btn, "common_blueWord_btn");
        Sprite_twoLine.gameObject.SetActive(false);
        Label_twoRight.gameObject.SetActive(false);

        UIUtility.Snap_Sprite(sprite_icon, 1f, true);
        UIUtility.Snap_Sprite(Sprite_ds1, 1f);
        UIUtility.Snap_Sprite(Sprite_oneLine, bgHeight);
        UIUtility.Snap_Sprite(Sprite_twoLine, btnHeight);
        UIUtility.Snap_Sprite(sprite_btn, 1f);
        sprite_icon.gameObject.SetActive(true);
        table_oneLine.Reposition();
        table_twoLine.Reposition();
    }



    void onBuyBtnClick(GameObject obj)
    {
        if (IsAdsItem)
        {
            this.gotoAds();
        }
        else
        {
            this.gotoRecharge();
        }
    }

    void gotoRecharge()
    {
        // CanClick throttles repeated presses; a refused press just returns.
        if (!CanClick())
        {
            return; //操作太频繁
        }
        // The iOS or Google product ID is chosen by platform. The price, hints and item ID go to
        // Pay, which calls ShowDiamondEffect as its callback.
        string payID = GameManager.instance.IsIOS ? tTreasure.iospay : tTreasure.googlepay;

        LoginServerTest.Instance.Pay(1, tTreasure.buyTypePar.ToString(), tTreasure.rechargeHints, tTreasure.ID.ToString(), payID, ShowDiamondEffect);
    }

    void gotoAds()
    {

        List<TypeAndValue> list = GameConst.getTypeAndValueByStr(tTreasure.contain);

        // If contain yields no type-and-value pairs, no advertisement is shown.
        if (list == null || list.Count <= 0)
        {
            return;
        }
        else
        {
            var showList = GameConst.getShowItemInfoByStr(tTreasure.contain);
            Singleton<AdsMgr>.Instance.ShowAds(() =>
            {
                Debug.Log("发送消息给服务器获取广告奖励");
                // After the advertisement completes, only the first pair's value is requested as a
                // diamond reward. The reward panel, built from the whole contain string, opens
                // once the server request calls back.
                Singleton<NetMsgControl>.Instance.RequestAdsReward((int)GoodsType.DIAMOND, list[0].value, () =>
                {
                    Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.RewardList, showList, -3300, null);
                });
            });
        }
    }

    void ShowDiamondEffect()
    {
        NewHomeView.Instance.ShowDiamondEffect();
    }


    /// <summary>
    /// The buy button is visible only on the selected row: InSelect shows it and NoSelect hides it.
    /// </summary>
    public override void InSelect()
    {
        base.InSelect();
        btn_recharge.SetActive(true);
    }

    public override void NoSelect()
    {

        base.NoSelect();
        btn_recharge.SetActive(false);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (obj.Equals(m_gameobj))
        {
            // The row's GameObject name must parse as an integer, or int.Parse throws; the group
            // sorts rows by name, so this name is also its position.
            Itemidx = int.Parse(m_gameobj.name);

            if (callBack != null)
            {
                callBack(this);
            }
            return;
        }
        else if (obj.Equals(btn_recharge))
        {
            onBuyBtnClick(obj);
            return;
        }
    }

}




/// <summary>
/// 商城，宝藏界面
/// </summary>

public class ShopTreasureView : APanelBase
{

    //返回按钮
    private GameObject Button_Close;

    private GameObject childItem;

    private UILabel Label_TitleName;

    /// <summary>
    /// Holds the reusable rows built from the Skin_BigItem prefab and tracks which one is selected.
    /// </summary>
    private UISelectTableGroup<ShopTreasureItem> itemGroup;

    private UIScrollView scrollView;

    private UITable Table;

    private List<TTreasure> itemDataList;

    //方便战斗修正问题
    public bool isreset;

    public ShopTreasureView()
    {
        isFilm = true;
    }

    public static ShopTreasureView Instance
    {
        get
        {
            return Singleton<ShopTreasureView>.Instance;
        }
    }

    private long olnyID;

    public override void Init()
    {
        base.Init();
        Button_Close = UIUtility.Control("Button_Close", m_gameobj);
        Label_TitleName = UIUtility.GetComponent<UILabel>(Trans, "Label_TitleName");

        scrollView = UIUtility.GetComponent<UIScrollView>(Trans, "GoodsPanel");
        Table = UIUtility.GetComponent<UITable>(Trans, "BigTable");

        /*  获取预制体  */
        if (childItem == null)
        {
            // The prefab is fetched only once; later Init calls reuse the cached childItem.
            childItem = MonoSingleton<PreLoadMgr>.Instance.GetPreLoadUIByName(Table.transform, "Skin_BigItem");
        }

        itemGroup = new UISelectTableGroup<ShopTreasureItem>();
        itemGroup.setObj(UIUtility.Control("BigTable", m_gameobj), SortUtility.SortByNameUp);
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Close, OnClick);

        //商城条目
        itemGroup.AddEventListener();
    }


    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Close);
        itemGroup.RemoveEventListener();
    }

    /// <summary>
    /// Reloads all treasures, sorts them ascending by sort, and rebinds every row's click callback.
    /// It then optionally resets the scroll position and clears the selection with index -1.
    /// </summary>
    public void RefreshContent(bool needResetPos = true)
    {
        itemDataList = Singleton<ShopModel>.Instance.GetAllTreasure();
        itemDataList.Sort(sortList);
        itemGroup.DefaultRefresh(itemDataList, delegate(ShopTreasureItem item, TTreasure value)
        {
            item.callBack = ItemOnClick;
        });

        if (needResetPos) OnResetPositon();

        itemGroup.SelectItemIndex = -1;
        RefreshLabel();
    }

    /// <summary>
    /// 刷新所有条目
    /// </summary>
    public void RefreshChildItem()
    {
        // Re-runs each existing row's Refresh with its own TTreasure so state such as
        // double-recharge is read again, then clears the selection; it does nothing before the
        // group has rows.
        if (itemGroup == null || itemGroup.CurList == null) return;

        foreach (var item in itemGroup.CurList)
        {
            item.Refresh(item.tTreasure);
        }
        itemGroup.SelectItemIndex = -1;
    }

    /// <summary>
    /// Closes the gift, skin, guard, MiaoElf and shield shop panels at once if they are open.
    /// </summary>
    public void closeOtherShopView()
    {
        if (ShopGiftsView.Instance.IsOpen)
        {
            ShopGiftsView.Instance.CloseUINow();
        }
        if (ShopSkinView.Instance.IsOpen)
        {
            ShopSkinView.Instance.CloseUINow();
        }
        if (ShopGuardView.Instance.IsOpen)
        {
            ShopGuardView.Instance.CloseUINow();
        }
        if (ShopMiaoElfView.Instance.IsOpen)
        {
            ShopMiaoElfView.Instance.CloseUINow();
        }
        if (ShopShieldView.Instance.IsOpen)
        {
            ShopShieldView.Instance.CloseUINow();
        }
    }

    /// <summary>
    /// 按sort排序
    /// </summary>
    /// <param name="t1"></param>
    /// <param name="t2"></param>
    /// <returns></returns>
    int sortList(TTreasure t1, TTreasure t2)
    {
        // Orders by sort ascending; equal values return 0, and List.Sort does not keep their
        // original order.
        if (t1.sort > t2.sort) return 1;
        else if (t1.sort < t2.sort) return -1;
        return 0;

    }

    /// <summary>
    /// The first call places the scroll view by hand and sets isreset; every later call uses
    /// ScrollView.ResetPosition instead.
    /// </summary>
    public void OnResetPositon()
    {
        //因为可能操作，ResetPosition有问题
        //推测和部分移动物体的delay调用有关，暂时先粗暴解决下这个问题。
        if (!isreset)
        {
            // Screen width is converted into UIRoot units. For example, activeHeight 720 on a
            // 1920×1080 screen gives 0.6667, a width of 1280, and an x of -640 at y 270.
            float pixSizeAdjustment = Trans.GetComponentInParent<UIRoot>().activeHeight / (float)Screen.height;
            int width = Mathf.CeilToInt(Screen.width * pixSizeAdjustment);

            scrollView.transform.localPosition = new Vector3(-width / 2f, 270f, 0);

            isreset = true;
        }
        else
        {
            scrollView.ResetPosition();
        }
    }
    #region 单选模式需要考虑的问题

    /// <summary>
    /// Selection follows the row index parsed from the clicked row's name.
    /// </summary>
    public void ItemOnClick(ShopTreasureItem item)
    {
        itemGroup.SelectItemIndex = item.Itemidx;
    }

    void setItemSelect(int id)
    {
    }
    #endregion

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // Either the close button or the inherited alx object closes the panel.
        if (obj.Equals(Button_Close) || obj.Equals(alx))
        {
            CloseUI();
        }
    }


    public override void CloseUI()
    {
        base.CloseUI();
        // The item group is closed along with the panel.
        itemGroup.CloseUI();
    }

    public override void OnDisable()
    {
        base.OnDisable();

        if (itemGroup != null)
        {
            // Disabling or destroying the panel clears the selected row, so no row keeps its buy
            // button shown when it is reused.
            itemGroup.setSelectItem(null);
        }
    }

 
    public override void Destroy()
    {
        base.Destroy();
        if (itemGroup != null)
        {
            itemGroup.setSelectItem(null);
        }
    }


    /// <summary>
    /// The title is re-read through StrUtil.GetText on every RefreshContent so it follows the
    /// current language.
    /// </summary>
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref Label_TitleName, StrUtil.GetText("宝藏"));
    }


}
