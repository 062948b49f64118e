/*
 * Drives the lottery page UI: it binds the draw, ad and box buttons, shows ticket costs and
 * holdings, and turns clicks into server requests. setObj must run first, because it finds the
 * widgets, creates the LotteryCtr animation and loads the ad config that SetFreeMode reads.
 * RefreshContent then fills the page and subscribes to account updates, and CloseUI unsubscribes.
 * A single draw is free while free mode is on; otherwise tickets are checked, and when they are
 * short a diamond purchase is offered before drawing. Boxes are claimed through LotteryMgr once
 * the draw count reaches their threshold.
 */
using UnityEngine;
using System.Collections.Generic;

public class LotteryPage : AItemBase {

    GameObject lot1Btn;
    GameObject lot10Btn;
    UILabel lot1Need;
    UILabel lot10Need;
    UILabel lottery_have;
    GameObject lotItem;
    LotteryCtr lotteryCtr;

    GameObject boxitem;
    UIActionGridGroup<LotteryBoxItem> boxGroup;
    List<LotteryItem> itemGroup;

    /// <summary>
    /// Cost settings for the single and ten-draw options, loaded in RefreshContent; DoLottery
    /// parses their consume strings.
    /// </summary>
    TSelfNumberSetting onceTs;
    TSelfNumberSetting tenTs;
    List<TSelfNumberSetting> boxDataList;

    /// <summary>
    /// Draw type of the last paid attempt; GotoBuy reads it to repeat that draw after buying
    /// tickets.
    /// </summary>
    LotteryType curChooseType = LotteryType.Once;

    UILabel once_title;
    UILabel ten_title;
    GameObject btn_ads;
    GameObject free_go;
    GameObject nofree_go;
    UILabel lb_ads;
    UILabel lb_free;
    TCommonConstantHoriz adsHor;
    /// <summary>
    /// Set by SetFreeMode from the ad config and the AdsMgr counters. They decide whether the
    /// single draw is free and whether the ad button shows.
    /// </summary>
    bool isFree;
    bool isAds;

    public LotteryPage() {

    }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        lot1Btn = UIUtility.Control("lottery_1", m_gameobj);
        lot10Btn = UIUtility.Control("lottery_10", m_gameobj);
        lotItem = UIUtility.Control("list_item", m_gameobj);
        boxitem = UIUtility.Control("boxitem", m_gameobj);
        btn_ads = UIUtility.Control("btn_ads", m_gameobj);
        free_go = UIUtility.Control("lottery1_free", lot1Btn);
        nofree_go = UIUtility.Control("nofree", lot1Btn);

        lot1Need = UIUtility.GetComponent<UILabel>(lot1Btn.transform, "lottery1_need");
        lot10Need = UIUtility.GetComponent<UILabel>(lot10Btn.transform, "lottery10_need");
        lottery_have = UIUtility.GetComponent<UILabel>(Trans, "lottery_have");
        once_title = UIUtility.GetComponent<UILabel>(lot1Btn.transform, "Label_title");
        ten_title = UIUtility.GetComponent<UILabel>(lot10Btn.transform, "Label_title");
        lb_ads = UIUtility.GetComponent<UILabel>(btn_ads.transform, "ads_title");
        lb_free = free_go.GetComponent<UILabel>();

        // Reuses a LotteryCtr already on list_item or adds one, then initialises it;
        // RequestLottery calls its StartLottery after each draw.
        lotteryCtr = lotItem.GetComponent<LotteryCtr>();
        if(lotteryCtr == null) {
            lotteryCtr = lotItem.AddComponent<LotteryCtr>();
        }

        if (lotteryCtr != null) {
            lotteryCtr.Init();
        }

        itemGroup = new List<LotteryItem>();

        // Each child of list_item becomes a LotteryItem in child order, which is the order used by
        // SetIndex and showGetTimes.
        foreach(Transform item in lotItem.transform) {
            LotteryItem itemCtr = UIUtility.CreateItemNoClone<LotteryItem>(item.gameObject);
            itemGroup.Add(itemCtr);
        }

        UIUtility.BindClickEvent(lot1Btn, OnClick);
        UIUtility.BindClickEvent(lot10Btn, OnClick);
        UIUtility.BindClickEvent(btn_ads, OnClick);

        boxDataList = new List<TSelfNumberSetting>();
        // Box thresholds are sorted ascending by count, so boxes are handed to the grid from
        // lowest to highest.
        boxDataList.AddRange(Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList((int)ActiveGradeType.宝箱抽奖));
        boxDataList.Sort(sortNsList);

        boxGroup = new UIActionGridGroup<LotteryBoxItem>();
        boxGroup.setObj(UIUtility.Control("right_box", m_gameobj), SortUtility.SortByNameUp);

        // Must be loaded before SetFreeMode runs, because SetFreeMode reads its value.
        adsHor = Singleton<TCommonConstantHorizManager>.Instance.GetItem(constId_Ads.lottery_ads, true);
    }

    public void RefreshContent(System.Action callback = null) {
        // Paired with the removal in CloseUI.
        EventDispatcher.Instance.AddEventListener(GameEvent.Game_Account_Update, OnHandle);
        SetFreeMode();
        // Items are numbered from 1 here, while showGetTimes addresses them by 0-based index.
        for (int i = 0; i < itemGroup.Count; i++) {
            itemGroup[i].SetIndex(i + 1);
        }
        onceTs = Singleton<TSelfNumberSettingMgr>.Instance.GetItem((int)ActiveGradeType.盲盒抽奖, (int)LotteryType.Once);
        tenTs = Singleton<TSelfNumberSettingMgr>.Instance.GetItem((int)ActiveGradeType.盲盒抽奖, (int)LotteryType.Ten);
        // The consume strings shown here are the same ones DoLottery parses as ticket costs.
        UIUtility.Safe_NGUI(ref lot1Need, onceTs.consume);
        UIUtility.Safe_NGUI(ref lot10Need, tenTs.consume);
        RefreshMoney();
        RefreshBox();
        if(callback != null) {
            callback();
            callback = null;
        }

        RefPrefabLabel();
    }

    /// <summary>
    /// Orders by count ascending, so thresholds 30, 10, 20 become 10, 20, 30.
    /// </summary>
    int sortNsList(TSelfNumberSetting t1, TSelfNumberSetting t2) {
        if (t1.count < t2.count) {
            return -1;
        }
        if (t1.count > t2.count) {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Reacts to account updates so the ticket count, free mode and boxes stay current.
    /// </summary>
    void OnHandle(BaseEvent obj)
    {
        RefreshMoney();
        RefreshBox();
    }

    /// <summary>
    /// 刷新钱
    /// </summary>
    void RefreshMoney() {
        SetFreeMode();
        // The ticket count is written only when the single-draw cost label was found.
        if(lot1Need == null) {
            return;
        }
        UIUtility.Safe_NGUI(ref lottery_have, Singleton<UserModel>.Instance.GetResourceNum(GoodsType.LOTTERY));
    }

    void RefreshBox() {
        // Rebinds each box item's click to BoxOnClick on every refresh.
        boxGroup.Refresh(boxDataList, delegate (LotteryBoxItem item, TSelfNumberSetting value) {
            item.OnClickEvent = BoxOnClick;
        });
    }

    void BoxOnClick(LotteryBoxItem item) {
        DoOpenBox(item.info);
    }

    void SetFreeMode() {
        // The platform value is read as two '_'-separated flags. With "1_0" and a free count of 2,
        // isFree is true and isAds is false. Each flag also needs its AdsMgr counter to be above
        // zero.
        string value = GameConst.GetPlatformValue(adsHor.value);
        var list = value.Split('_');
        isFree = list[0].Equals("1") && Singleton<AdsMgr>.Instance.FreeLotteryCount > 0;
        isAds = list[1].Equals("1") && Singleton<AdsMgr>.Instance.AdsLotteryCount > 0;

        free_go.SetActive(isFree);
        nofree_go.SetActive(!isFree);
        btn_ads.SetActive(isAds);
    }

    #region  抽奖！！！！

    /// <summary>
    /// 抽卡
    /// </summary>
    public void DoLottery(LotteryType type) {

        // A free single draw skips the ticket check. The free counter drops only in the server
        // callback, after the draw request is answered.
        if (type == LotteryType.Once && isFree) {

            RequestLottery(type, UseType.free, () => Singleton<AdsMgr>.Instance.FreeLotteryCount--);

            return;
        }

        curChooseType = type;
        // The cost comes from the consume string of the chosen type; if holdings are below it, the
        // purchase prompt replaces the draw.
        int need = type == LotteryType.Once ? int.Parse(onceTs.consume) : int.Parse(tenTs.consume);
        if (Singleton<UserModel>.Instance.GetResourceNum(GoodsType.LOTTERY) < need) {//不足
            showBuyTips(type);
            return;
        }

        RequestLottery(type, UseType.normal, null);
    }

    void RequestLottery(LotteryType type, UseType useType, System.Action call = null) {

        // On the server reply, the extra action runs first, then the animation starts and money
        // and free mode refresh, so a used free draw is reflected right away.
        Singleton<NetMsgControl>.Instance.RequestActiveDoLottery((int)type, (int)useType, () =>
        {
            if (call != null) {
                call();
                call = null;
            }

            lotteryCtr.StartLottery(this);
            RefreshMoney();
        });
    }

    void showBuyTips(LotteryType type) {
        //钻石购买抽奖券
        int moneyId = type == LotteryType.Once ? (int)GoodsType.BUY_NEW_DRAW_LOTTERY : (int)GoodsType.BUY_NEW_DRAW_TEN_LOTTERY;
        // The diamond price shown comes from the need value of the matching purchase entry.
        TMiaoElf miaoElf = Singleton<MiaoElfDataMgr>.Instance.getTMiaoElfByType(moneyId);

        NewTipView.Instance.ShowTip(TipType.LackRes, StrUtil.GetText("抽奖券不足"), StrUtil.GetText("是否消耗钻石兑换抽奖券？"), GotoBuy, null, (int)GoodsType.DIAMOND, miaoElf.need);
    }

    void GotoBuy() {

        int id = curChooseType == LotteryType.Once ? (int)GoodsType.BUY_NEW_DRAW_LOTTERY : (int)GoodsType.BUY_NEW_DRAW_TEN_LOTTERY;

        // Buys one unit of the matching ticket pack, then runs a normal draw of the remembered
        // type.
        Singleton<NetMsgControl>.Instance.RequestBuyResource(id, 1, () => {
            RequestLottery(curChooseType, UseType.normal, null);
        });
    }

    #endregion

    /// <summary>
    /// 显示这次抽了几次
    /// </summary>
    /// <param name="idx"></param>
    public void showGetTimes(int idx) {
        // Out-of-range indices are ignored.
        if(itemGroup == null || itemGroup.Count <= 0 || itemGroup.Count <= idx) {
            return;
        }
        itemGroup[idx].AddGetTimes();
    }

    public void InitGetTimes() {
        for (int i = 0; i < itemGroup.Count; i++) {

            itemGroup[i].InitGetTimes();

        }
    }

    /// <summary>
    /// 打开宝箱
    /// </summary>
    /// <param name="item"></param>
    public void DoOpenBox(TSelfNumberSetting item) {
        if (item == null) {
            return;
        }

        int boxId = item.count;

        // A box that is below its threshold or already claimed only previews its contents, parsed
        // from consume. Otherwise a claim request is sent, and on success LotteryMgr records the
        // claim and refreshes red points.
        if (Singleton<LotteryMgr>.Instance.LotteryCount < boxId || Singleton<LotteryMgr>.Instance.BoxIsDone(boxId)) {

            List<ShowItemInfo> dataList = GameConst.getShowItemInfoByStr(item.consume);
            Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Show, dataList, -3300, null);

        } else {

            Singleton<NetMsgControl>.Instance.RequestActiveLotteryRewardCount(boxId, () => {
                Singleton<LotteryMgr>.Instance.UpdateBoxDoneList(boxId);
            });

        }

    }

    #region  界面响应

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // Clicks are dropped while CanClick is false.
        if (!CanClick())
        {
            return;
        }
        if (obj.Equals(lot1Btn))
        {
            DoLottery(LotteryType.Once);
        }
        else if (obj.Equals(lot10Btn))
        {
            DoLottery(LotteryType.Ten);
        }
        else if (obj.Equals(btn_ads))
        {
            showAds();
        }
    }

    void showAds() {
        Singleton<AdsMgr>.Instance.ShowAds(
          () => {
              {//成功
                  // Runs only when the ad succeeds. The counter drops, the ad reward is requested,
                  // and RefreshMoney then reruns SetFreeMode, which hides the ad button once the
                  // counter reaches zero.
                  Singleton<AdsMgr>.Instance.AdsLotteryCount--;
                  SendToServer(RefreshMoney);
              }
          }, null);
    }

    void SendToServer(System.Action callback) {

        Singleton<NetMsgControl>.Instance.RequestAdsReward((int)AdsContantType.抽卡, 1, callback, null, true);

    }

    #endregion

    public override void CloseUI() {
        base.CloseUI();
        EventDispatcher.Instance.RemoveEventListener(GameEvent.Game_Account_Update, OnHandle);
    }

    public override void RefreshLabel() {
        base.RefreshLabel();
        // Reapplies localized text to the page, the box grid and the draw items.
        RefPrefabLabel();
        if (boxGroup != null) {
            boxGroup.RefreshLabel();
        }
        for (int i = 0; i < itemGroup.Count; i++) {
            itemGroup[i].RefreshLabel();
        }
    }

    void RefPrefabLabel() {
        UIUtility.Safe_NGUI(ref once_title, StrUtil.GetText("抽一次"));
        UIUtility.Safe_NGUI(ref ten_title, StrUtil.GetText("抽十次"));
        UIUtility.Safe_NGUI(ref lb_ads, StrUtil.GetText("观影得券"));
        UIUtility.Safe_NGUI(ref lb_free, StrUtil.GetText("免费抽奖"));
    }
}
