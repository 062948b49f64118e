/*
 * Holds client-side lottery state: the rewards from the latest draw, the running draw count and
 * which box thresholds have been claimed. Server results arrive through SetLotteryReward and
 * InitBoxDoneList. Each of these updates the count and calls checkBoxRedPt, which compares the
 * count with the box thresholds loaded by initTableList and sets the lottery red points. Draw
 * animations take results one at a time through GetQueueFirstItem. Afterwards, showGetReward
 * claims and shows the whole batch, followed by any converted items.
 */
using System.Collections.Generic;
using UnityEngine;

public class LotteryMgr : Singleton<LotteryMgr> {

    /// <summary>
    /// Holds the same draw results as rewardList, but GetQueueFirstItem consumes them one by one;
    /// HavePrize reports whether any remain.
    /// </summary>
    Queue<ActivityStateBean> rewardQue;

    List<ActivityStateBean> rewardList;

    List<TActivityLuckDrawDrop> tableList;

    /// <summary>
    /// Total number of draws, used to unlock boxes. InitBoxDoneList sets it from the server, and
    /// SetLotteryReward raises it by one per result.
    /// </summary>
    int _lotteryCount = 0;

    List<ActivityStateBean> conversionList;

    public LotteryMgr() {

        initQueue();
        boxDoneList = new List<int>();
        conversionList = new List<ActivityStateBean>();
    }

    public int LotteryCount {
        get {
            return _lotteryCount;
        }
    }
    public bool HavePrize {
        get {
            return rewardQue.Count > 0;
        }
    }

    /// <summary>
    /// Creates both collections on first use and empties them on every call, so a new draw never
    /// mixes with leftovers from the previous one.
    /// </summary>
    void initQueue() {
        if (rewardQue == null) {
            rewardQue = new Queue<ActivityStateBean>();
            rewardList = new List<ActivityStateBean>();
        }
        rewardQue.Clear();
        rewardList.Clear();
    }

    /// <summary>
    /// Loads the drop table and the box thresholds only when the cached list is null or empty, so
    /// after Init clears them the next call reloads them.
    /// </summary>
    void initTableList() {

        if (tableList == null || tableList.Count <= 0) {

            tableList = new List<TActivityLuckDrawDrop>();
            tableList.AddRange(Singleton<TActivityLuckDrawDropManager>.Instance.GetAllItem());

        }

        if (boxItemData == null || boxItemData.Count <= 0) {

            boxItemData = new List<TSelfNumberSetting>();
            boxItemData.AddRange(Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList((int)ActiveGradeType.宝箱抽奖));

        }
    }

    /// <summary>
    /// Empties the queue and both cached tables; the tables refill lazily on the next initTableList
    /// call.
    /// </summary>
    public void Init() {

        if (rewardQue != null) {
            rewardQue.Clear();
        }

        if (tableList != null) {
            tableList.Clear();
        }

        if (boxItemData != null) {
            boxItemData.Clear();
        }
    }

    /// <summary>
    /// Queues each result and adds one to the draw count per result, so ten results raise a count
    /// of 25 to 35. rewardList then refers to the passed list itself, which showGetReward reads
    /// later.
    /// </summary>
    public void SetLotteryReward(List<ActivityStateBean> list) {
        initQueue();
        for (int i = 0; i < list.Count; i++) {
            rewardQue.Enqueue(list[i]);
            ++_lotteryCount;
        }

        rewardList = list;

        checkBoxRedPt();

    }

    #region box

    List<int> boxDoneList;
    List<TSelfNumberSetting> boxItemData;

    /// <summary>
    /// Replaces the claimed box list and the draw count with the server's values; red points are
    /// recomputed only when the count is above zero.
    /// </summary>
    public void InitBoxDoneList(GC_Show_LuckDrawInfo_Msg msg) {
        boxDoneList.Clear();
        boxDoneList.AddRange(msg.ids);
        _lotteryCount = msg.count;
        if (_lotteryCount > 0) {
            checkBoxRedPt();
        }
    }
    /// <summary>
    /// When the lottery activity is closed it returns before touching any red point. Otherwise each
    /// box threshold gets a red point when it is reached and not yet claimed. With a count of 25
    /// and thresholds 10 and 30, box 10 is marked unless already claimed and box 30 is cleared. A
    /// separate red point, keyed by the ticket goods id, shows whether any tickets are held.
    /// </summary>
    public void checkBoxRedPt() {

        initTableList();

        if (!Singleton<ActivityModel>.Instance.CheckActiveIsOpen((int)ActiveGradeType.抽奖)) {
            return;
        }

        for (int i = 0; i < boxItemData.Count; i++) {
            // A box is identified by its count threshold, which also serves as its red point id.
            int id = boxItemData[i].count;
            if (_lotteryCount >= id && !BoxIsDone(id)) {
                Singleton<RedPointModel>.Instance.AddOrUpDateRedPt(RedPointType.Lottery, id);
            } else {
                Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.Lottery, id);
            }
        }

        //判断是否有抽奖券
        if (Singleton<UserModel>.Instance.GetResourceNum(GoodsType.LOTTERY) > 0) {
            Singleton<RedPointModel>.Instance.AddOrUpDateRedPt(RedPointType.Lottery, (int)GoodsType.LOTTERY);
        } else {
            Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.Lottery, (int)GoodsType.LOTTERY);
        }
    }

    /// <summary>
    /// Ids already recorded are ignored, so repeated claims do not recompute red points.
    /// </summary>
    public void UpdateBoxDoneList(int boxId) {
        if (!boxDoneList.Contains(boxId)) {
            boxDoneList.Add(boxId);
            checkBoxRedPt();
        }
    }

    public bool BoxIsDone(int boxId) {
        return boxDoneList.Contains(boxId);
    }

    /// <summary>
    /// Returns the 1-based position of the threshold in boxItemData, or 0 when no entry matches,
    /// since FindIndex gives -1.
    /// </summary>
    public int getBoxIndex(int count) {
        return boxItemData.FindIndex(t => t.count == count) + 1;
    }

    #endregion

    ActivityStateBean GetItemByQueue() {
        if (rewardQue.Count > 0) {
            return rewardQue.Dequeue();
        } else {
            return null;
        }
    }

    /// <summary>
    /// Dequeues rather than peeks, so each call consumes one result. Returns null when the queue is
    /// empty or when the result's id has no drop table row.
    /// </summary>
    public TActivityLuckDrawDrop GetQueueFirstItem() {

        initTableList();

        ActivityStateBean firstItem = GetItemByQueue();

        if (firstItem == null) {
            return null;
        }

        TActivityLuckDrawDrop item = tableList.Find(t => t.ID == firstItem.id);

        return item;
    }

    /// <summary>
    /// 获取一次抽奖的所有道具
    /// </summary>
    /// <returns></returns>
    public List<ShowItemInfo> GetDrawDropList(int slot) {
        // Only rows of the given slot count, and from each row only the first entry parsed from
        // its drop string. Rows whose drop string parses to nothing are skipped.
        initTableList();

        List<ShowItemInfo> list = new List<ShowItemInfo>();

        for (int i = 0; i < tableList.Count; i++) {

            if (tableList[i].slot == slot) {

                List<TypeAndValue> typeAndValueList = GameConst.getTypeAndValueByStr(tableList[i].drop);

                if (typeAndValueList == null || typeAndValueList.Count <= 0) {
                    continue;
                }

                TypeAndValue typeAndValue = typeAndValueList[0];

                ShowItemInfo info = new ShowItemInfo();
                info.itemType = typeAndValue.type;
                info.itemId = typeAndValue.id;
                info.itemNum = typeAndValue.value;
                list.Add(info);
            }

        }

        return list;
    }

    /// <summary>
    /// Entries with state 1 are collected for a second, conversion panel. The claim request is sent
    /// and the reward panel opened only when the batch is non-empty; closing that panel triggers
    /// showConver.
    /// </summary>
    public void showGetReward() {

        conversionList.Clear();
        for (int i = 0; i < rewardList.Count; i++) {
            if (rewardList[i].state == 1) {
                conversionList.Add(rewardList[i]);
            }
        }

        if (rewardList.Count > 0) {
            SendServerToGet();
            showReward(RewardFrom.RewardList, GetShowItemInfoList(rewardList), 10, showConver);
        }
    }

    void showConver() {

        // Passes waitShow, a 0.3 second delay and showConversionList to the delay helper, so the
        // conversion panel follows the closed reward panel after that pause.
        DataManager.instant.DelayFuncHandle(waitShow, 0.3f, showConversionList);

    }

    /// <summary>
    /// Coroutine that waits the given number of seconds and then invokes the callback.
    /// </summary>
    System.Collections.IEnumerator waitShow(float time, System.Action Call) {
        yield return new UnityEngine.WaitForSeconds(time);
        Call();
    }

    void showConversionList() {
        if (conversionList.Count > 0) {
            showReward(RewardFrom.Convert, GetShowItemInfoList(conversionList, true), 11);
        }
    }

    /// <summary>
    /// Looks up each result's drop row and parses either its conversion string or its drop string,
    /// adding one RewardData per parsed entry. Results with no row or an empty parse are skipped.
    /// IsValuable is set only for drops, true when valuables equals 1.
    /// </summary>
    List<RewardData> GetShowItemInfoList(List<ActivityStateBean> list, bool isConve = false) {

        List<RewardData> resultList = new List<RewardData>();

        for (int i = 0; i < list.Count; i++) {

            TActivityLuckDrawDrop item = Singleton<TActivityLuckDrawDropManager>.Instance.GetItem(list[i].id, true);

            if (item == null) {
                continue;
            }

            string dropOrConv = isConve ? item.conversion : item.drop;

            List<TypeAndValue> typeAndValueList = GameConst.getTypeAndValueByStr(dropOrConv);

            if (typeAndValueList == null || typeAndValueList.Count <= 0) {
                continue;
            }

            for (int j = 0; j < typeAndValueList.Count; j++) {

                TypeAndValue typeAndValue = typeAndValueList[j];

                RewardData info = new RewardData();
                info.itemType = typeAndValue.type;
                info.itemId = typeAndValue.id;
                info.itemNum = typeAndValue.value;
                if (!isConve) {
                    info.IsValuable = item.valuables == 1;
                }
                resultList.Add(info);

            }

        }

        return resultList;
    }

    void showReward(RewardFrom from, List<RewardData> list, int idx, System.Action CloseCall = null) {

        Singleton<UIMgr>.Instance.ShowRewardPanel(from, list, -3300, CloseCall);

    }

    void SendServerToGet() {

        // Red points are recomputed once the server answers.
        Singleton<NetMsgControl>.Instance.RequestActiveLotteryReward(() => {
            checkBoxRedPt();
        }, null, true);

    }

}
