using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each request, hands it to the game server and, when the answer comes, updates the models
/// and runs the caller's callback.
/// </summary>
public class NetMsgControl : Singleton<NetMsgControl>
{
    /// <summary>Requests still awaiting an answer, by request id.</summary>
    public static Dictionary<int, object> MsgTypeTempDict = new Dictionary<int, object>();
    /// <summary>The multiplier of the last double-gold answer.</summary>
    public static int mul;
    /// <summary>The layout the last layout answer carried.</summary>
    public static DefenseLayout newDefense;
    /// <summary>The map of the next map advance.</summary>
    public static int newMapid;
    /// <summary>The rewards the last answer carried.</summary>
    public static List<NetRewardItem> rewardList = new List<NetRewardItem>();

    private class Pending
    {
        public int id;
        public int sentFrame;
        public object answer;
        public Action<object> handle;
        public Action ok;
        public Action fail;
    }

    private static int nextId;
    private readonly List<Pending> pending = new List<Pending>();

    /// <summary>
    /// Hands a request to the game server. Its answer is delivered by Update on a later frame: an
    /// error answer is shown as a toast and runs fail; any other answer goes to handle, which
    /// updates the models, and then ok runs.
    /// </summary>
    private void Send(object request, Action<object> handle, Action ok, Action fail = null)
    {
        if (!GameServer.Instance.Connected)
        {
            ShowDisConnect();
            if (fail != null)
                fail();
            return;
        }
        Pending p = new Pending { id = ++nextId, sentFrame = Time.frameCount, handle = handle, ok = ok, fail = fail };
        MsgTypeTempDict[p.id] = request;
        p.answer = GameServer.Instance.Handle(request);
        pending.Add(p);
    }

    /// <summary>Delivers the answers of the requests sent on earlier frames; ticked every frame.</summary>
    public void Update()
    {
        if (!GameServer.Instance.Connected)
        {
            if (pending.Count > 0)
            {
                ClearPending();
                ShowDisConnect();
            }
            return;
        }
        foreach (Pending p in pending.ToArray())
        {
            if (p.sentFrame >= Time.frameCount)
                continue;
            pending.Remove(p);
            MsgTypeTempDict.Remove(p.id);
            GC_Error_Msg error = p.answer as GC_Error_Msg;
            if (error != null)
            {
                DebugManager.AlertMsg(StrUtil.GetText(error.message), true);
                if (p.fail != null)
                    p.fail();
                continue;
            }
            if (p.handle != null)
                p.handle(p.answer);
            if (p.ok != null)
                p.ok();
        }
        foreach (GC_Element_Msg msg in GameServer.Instance.TakeFinishedUpgrades())
            OnElement(msg);
    }

    /// <summary>The goods and skins a reward answer brings go to the account.</summary>
    private static void OnReward(GC_Reward_Msg msg)
    {
        Singleton<UserModel>.Instance.AddSkins(msg.skins);
        Singleton<UserModel>.Instance.UpdateGoods(msg.goods);
        if (msg.ad != null)
            Singleton<AdsMgr>.Instance.UpdateValue(msg.ad);
    }

    /// <summary>
    /// Handles a reward answer: show gets its reward list (the reward panel compares it with what
    /// the player held), then the goods go to the account.
    /// </summary>
    private static Action<object> Reward(Action<List<ShowItemInfo>> show)
    {
        return a =>
        {
            show(((GC_Reward_Msg)a).rewardList);
            OnReward((GC_Reward_Msg)a);
        };
    }

    private void ShowDisConnect()
    {
        if (!DisConnectView.Instance.IsOpen)
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.DisConnectView, p => DisConnectView.Instance.RefreshContent(true));
    }

    /// <summary>Drops the requests still waiting (the connection is gone).</summary>
    public void ClearPending()
    {
        pending.Clear();
        MsgTypeTempDict.Clear();
    }

    public void RequestLoadingRole(string image, string name, string countryCode, Action ok, Action fail, bool wait)
    {
        Send(new CG_LoadingRole_Msg { image = image, name = name, countryCode = countryCode }, a =>
        {
            OnRole(a);
            Singleton<UserModel>.Instance.OnBeAttacked(((GC_Role_Msg)a).beAttacked);
        }, ok, fail);
    }

    /// <summary>The role goes to the models; its rewards to rewardList.</summary>
    private static void OnRole(object a)
    {
        GC_Role_Msg msg = (GC_Role_Msg)a;
        TimeUtility.SetSrvTime(msg.serverTime);
        Singleton<ElementModel>.Instance.Init(msg.elements);
        Singleton<UserModel>.Instance.OnRole(msg);
        Singleton<UnionModel>.Instance.MyUnionID = msg.guildId;
        Singleton<AdsMgr>.Instance.UpdateValue(msg.ad);
        Singleton<RechargeModel>.Instance.OnRole(msg);
        rewardList = msg.rewardList;
    }

    public void RequestDailyTaskShowInfo(Action ok, Action fail, bool wait)
    {
        Send(new CG_DailyTaskShowInfo_Msg(), a => NewTaskView.Instance.dailyTasks = ((GC_TaskList_Msg)a).tasks, ok, fail);
    }

    public void RequestAchieveTaskList(Action ok, Action fail, bool wait)
    {
        Send(new CG_AchieveTaskList_Msg(), a => NewTaskView.Instance.achievements = ((GC_TaskList_Msg)a).tasks, ok, fail);
    }

    public void RequestAllActive(Action ok, Action fail, bool wait)
    {
        Send(new CG_AllActive_Msg(), a => Singleton<ActivityModel>.Instance.InitData((GC_Show_Activity_Msg)a), ok, fail);
    }

    public void RequestSeason(Action ok, Action fail, bool wait)
    {
        Send(new CG_Season_Msg(), null, ok, fail);
    }

    public void RequestMailList(Action ok, Action fail, bool wait)
    {
        Send(new CG_MailList_Msg(), null, ok, fail);
    }

    public void RequestPVEInfo(int type, Action ok, bool wait)
    {
        Send(new CG_PVEInfo_Msg { type = type }, a =>
        {
            GC_PVEInfo_Msg msg = (GC_PVEInfo_Msg)a;
            PVEModel.Instance.Info = new PVEInfo { type = msg.type, level = msg.level };
            PVEModel.Instance.Type = msg.type;
            PVEModel.Instance.Level = msg.level;
        }, ok);
    }

    public void RequestDayRechargeActivity(Action ok)
    {
        Send(new CG_DayRechargeActivity_Msg(), a => Singleton<ActivityModel>.Instance.InitDRData((GC_DayRechargeActivity_Msg)a), ok);
    }

    public void RequestActiveSevenDays(Action ok)
    {
        Send(new CG_ActiveSevenDays_Msg(), a => Singleton<ActivityModel>.Instance.InitSevenDayData((GC_Show_SevenDaysActivity_Msg)a), ok);
    }

    public void RequestActiveDaySignIn(Action ok)
    {
        Send(new CG_ActiveDaySignIn_Msg(), a => Singleton<ActivityModel>.Instance.InitEveryDayData((GC_Show_DaySignInActivity_Msg)a), ok);
    }

    public void RequestActivityShareInfo(Action ok)
    {
        Send(new CG_ActivityShareInfo_Msg(), a => Singleton<ShareModel>.Instance.Update((GC_Share_Msg)a), ok);
    }

    /// <summary>Tells the server of a finished share: its reward shows, then the share's state comes again.</summary>
    public void RequestShareDone(Action ok)
    {
        Send(new CG_ShareDone_Msg(), Reward(Singleton<ActivityModel>.Instance.ShowGetReward), () => RequestActivityShareInfo(ok));
    }

    public void RequestActiveVip(Action ok)
    {
        Send(new CG_ActiveVip_Msg(), a => Singleton<ActivityModel>.Instance.UpdateVipInfo((GC_Show_Card_Msg)a), ok);
    }

    public void RequestActiveNewYear(Action ok)
    {
        Send(new CG_ActiveNewYear_Msg(), a => Singleton<ActivityModel>.Instance.UpdateNewYearInfo((GC_Show_NewYearActivity_Msg)a), ok);
    }

    public void RequestNewYearSkin(Action ok)
    {
        Send(new CG_NewYearSkin_Msg(), a => Singleton<ActivityModel>.Instance.InitGiftState((GC_Show_NewYearGiftActivity_Msg)a), ok);
    }

    public void RequestActiveSevenDaysReward(int day, Action ok)
    {
        Send(new CG_ActiveSevenDaysReward_Msg { day = day }, Reward(Singleton<ActivityModel>.Instance.ShowGetReward), ok);
    }

    public void RequestActiveDaySignInReward(int month, int day, Action ok)
    {
        Send(new CG_ActiveDaySignInReward_Msg { month = month, day = day }, Reward(Singleton<ActivityModel>.Instance.ShowGetReward), ok);
    }

    public void RequestDayRechargeGetBoxReward(Action ok, Action fail)
    {
        Send(new CG_DayRechargeGetBoxReward_Msg(), Reward(Singleton<ActivityModel>.Instance.showDrReward), ok, fail);
    }

    public void RequestNewYearReward(int day, Action ok)
    {
        Send(new CG_NewYearReward_Msg { day = day }, Reward(Singleton<ActivityModel>.Instance.ShowGetReward), ok);
    }

    public void RequestCDKCard(string code, Action ok, Action fail, bool wait)
    {
        Send(new CG_CDKCard_Msg { code = code }, Reward(Singleton<ActivityModel>.Instance.ShowGetReward), ok, fail);
    }

    /// <summary>Buys a fish shop row with fish; the shop shows what it gave.</summary>
    public void RequestFishShopBuy(int id, Action ok)
    {
        Send(new CG_FishShopBuy_Msg { id = id }, Reward(Singleton<FishShopMgr>.Instance.ShowReward), ok);
    }

    /// <summary>Removes a friend on the server and from the friend list.</summary>
    public void RequestFriendRemove(long uid, Action ok)
    {
        Send(new CG_FriendRemove_Msg { uid = uid }, a => Singleton<FriendModel>.Instance.RemoveFriend(uid), ok);
    }

    /// <summary>
    /// Tells the server how the battle ended and the cat's moves; its answer gives the stars and
    /// what they won (PlayerModel for PVP, PVEModel.win for PVE; a PVE win is the last level
    /// passed). The new gold and cups go to the account after ok, as the result view reckons
    /// from those before the battle.
    /// </summary>
    public void RequestAttackEnd(bool success, List<int> steps, Action ok)
    {
        GC_AttackResult_Msg msg = null;
        Send(new CG_AttackEnd_Msg { success = success, steps = new List<int>(steps) }, a =>
        {
            msg = (GC_AttackResult_Msg)a;
            Singleton<PlayerModel>.Instance.Stars = msg.stars;
            Singleton<PlayerModel>.Instance.AtttackRecordID = msg.recordId;
            DataManager.instant.getGold = msg.gold;
            PVEModel.Instance.win = new PVEWin { star = msg.stars, reward = new List<PVERewardItem> { new PVERewardItem { itemType = (int)AccountType.GrowGold, itemNum = msg.gold } } };
            if (AttackMode.attackType == AttackType1.PVE && msg.stars > 0)
                PVEModel.Instance.Info.level = Math.Max(PVEModel.Instance.Info.level, PVEModel.Instance.Level);
            Singleton<UserModel>.Instance.BattleId = 0;
        }, () =>
        {
            ok();
            Singleton<UserModel>.Instance.UpdateGoods(msg.goods);
        });
    }

    /// <summary>Starts an element's next level.</summary>
    public void RequestUpgradeElement(long onlyId, Action ok)
    {
        Send(new CG_UpgradeElement_Msg { onlyId = onlyId }, a => OnElement((GC_Element_Msg)a), ok);
    }

    /// <summary>An element the server changed goes to the model and its units in the stored layouts, its cost to the account, and to the open guard menu.</summary>
    private static void OnElement(GC_Element_Msg msg)
    {
        Singleton<ElementModel>.Instance.UpdateElement(msg.element);
        foreach (DefenseLayout l in Singleton<UserModel>.Instance.Layouts)
            foreach (UnitsData u in l.units)
                if (u.onlyId == msg.element.id)
                    u.level = msg.element.level;
        Singleton<UserModel>.Instance.UpdateGoods(msg.goods);
        Entity entity = HomeMode.instant == null ? null : HomeMode.instant.GetEntity(msg.element.id);
        if (entity != null)
            entity.Refresh();
        if (CultivateChooseView.Instance.IsOpen)
            CultivateChooseView.Instance.refreshItemName(msg.element);
    }

    /// <summary>An element in a new skin: the skins owned and the skin view follow.</summary>
    private static void OnSkin(GC_Element_Msg msg)
    {
        Singleton<UserModel>.Instance.AddSkins(msg.skins);
        Singleton<ElementModel>.Instance.UpdateElement(msg.element);
        Singleton<UserModel>.Instance.UpdateGoods(msg.goods);
        if (CultivateSkinView.Instance.IsOpen)
            CultivateSkinView.Instance.RefreshByServer(msg.element);
    }

    /// <summary>Tells the server a paid purchase; the goods it gives go to the account, and the shop shows the pack bought.</summary>
    public void RequestRecharge(int kind, string productId, Action ok)
    {
        Send(new CG_Recharge_Msg { kind = kind, productId = productId }, a =>
        {
            OnReward((GC_Reward_Msg)a);
            Singleton<RechargeModel>.Instance.OnRecharge(kind, productId);
            if (ShopTreasureView.Instance.IsOpen)
                ShopTreasureView.Instance.RefreshChildItem();
        }, ok);
    }

    /// <summary>Today's reward of a card (1 month, 2 year): shown, and the card's red point rechecked.</summary>
    public void RequestGetCardReward(int type, Action ok)
    {
        Send(new CG_GetCardReward_Msg { type = type }, a =>
        {
            OnReward((GC_Reward_Msg)a);
            Singleton<ActivityModel>.Instance.GetVipReward(new GC_Reward_Card_Msg { rewardList = ((GC_Reward_Msg)a).rewardList });
            Singleton<ActivityModel>.Instance.ReMoveVipRedPt(type);
        }, ok);
    }

    /// <summary>Today's gift of the skin gift activity.</summary>
    public void RequestNewYearSkinGift(Action ok)
    {
        Send(new CG_NewYearSkinGift_Msg(), Reward(Singleton<ActivityModel>.Instance.ShowGetReward), ok);
    }

    public void RequestActiveLotteryData(Action ok)
    {
        Send(new CG_ActiveLotteryData_Msg(), a =>
        {
            Singleton<LotteryMgr>.Instance.InitBoxDoneList((GC_Show_LuckDrawInfo_Msg)a);
            // Also reads the box table, which the page's boxes look up even before the first draw.
            Singleton<LotteryMgr>.Instance.checkBoxRedPt();
        }, ok);
    }

    public void RequestActiveFishShop(Action ok)
    {
        Send(new CG_ActiveFishShop_Msg(), a => Singleton<FishShopMgr>.Instance.InitData(((GC_FishShop_Msg)a).ids), ok);
    }

    public void RequestActiveLotteryReward(Action ok, Action fail, bool wait)
    {
        Send(new CG_ActiveLotteryReward_Msg(), a => OnReward((GC_Reward_Msg)a), ok, fail);
    }

    public void RequestActiveDoLottery(int type, int useType, Action ok)
    {
        Send(new CG_ActiveDoLottery_Msg { type = type, useType = useType }, a =>
        {
            Singleton<UserModel>.Instance.UpdateGoods(((GC_LotteryDraw_Msg)a).goods);
            Singleton<LotteryMgr>.Instance.SetLotteryReward(((GC_LotteryDraw_Msg)a).list);
        }, ok);
    }

    public void RequestBuyResource(int id, int count, Action ok)
    {
        Send(new CG_BuyResource_Msg { id = id, count = count }, a => OnReward((GC_Reward_Msg)a), ok);
    }

    public void RequestActiveLotteryRewardCount(int boxId, Action ok)
    {
        // The box is claimed before its goods redraw the boxes.
        Action<object> reward = Reward(list => Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Get, list, -3300));
        Send(new CG_ActiveLotteryRewardCount_Msg { boxId = boxId }, a =>
        {
            Singleton<LotteryMgr>.Instance.UpdateBoxDoneList(boxId);
            reward(a);
        }, ok);
    }

    /// <summary>The first top-up reward: shown, then the first top-up view shows it claimed.</summary>
    public void RequestFirstRechargeReward(Action ok, Action fail, bool wait)
    {
        Send(new CG_FirstRechargeReward_Msg(), a =>
        {
            GC_Reward_Msg msg = (GC_Reward_Msg)a;
            Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Recharge, msg.rewardList, -3300);
            OnReward(msg);
            Singleton<RechargeModel>.Instance.FirstRecharge = msg.firstRecharge;
            if (FristRechargeView.Instance.IsOpen)
                FristRechargeView.Instance.Refresh();
        }, ok, fail);
    }

    /// <summary>The goods an ad gives (a goods type and amount of an ad offer); the ad counters come with it.</summary>
    public void RequestAdsReward(int type, int value, Action ok, Action fail = null, bool wait = false)
    {
        Send(new CG_AdsReward_Msg { type = type, value = value, sign = Singleton<AdsMgr>.Instance.GetAdsMD5() }, a => OnReward((GC_Reward_Msg)a), ok, fail);
    }

    public void RequestFriendApply(long uid, Action ok)
    {
        Send(new CG_FriendApply_Msg { uid = uid }, null, ok);
    }

    public void RequestFriendRecommend(Action ok)
    {
        Send(new CG_FriendRecommend_Msg(), a => Singleton<FriendModel>.Instance.SetRecommends(((GC_FriendList_Msg)a).list), ok);
    }

    public void RequestFriendSearch(long uid, Action ok)
    {
        Send(new CG_FriendSearch_Msg { uid = uid }, a => Singleton<FriendModel>.Instance.SearchFriend = ((GC_FriendList_Msg)a).list[0], ok);
    }

    public void RequestFriendGive(long uid, Action ok)
    {
        Send(new CG_FriendGive_Msg { uid = uid }, null, ok);
    }

    public void RequestFriendList(Action ok)
    {
        Send(new CG_FriendList_Msg(), a => Singleton<FriendModel>.Instance.SetFriends(((GC_FriendList_Msg)a).list, ((GC_FriendList_Msg)a).given), ok);
    }

    public void RequestFriendCheckList(Action ok, Action fail = null, bool wait = false)
    {
        Send(new CG_FriendCheckList_Msg(), a => Singleton<FriendModel>.Instance.Requests = ((GC_FriendList_Msg)a).list, ok, fail);
    }

    /// <summary>Accepts or refuses a friend request; the requests left come back.</summary>
    public void RequestFriendCheck(long uid, bool agree, Action ok)
    {
        Send(new CG_FriendCheck_Msg { uid = uid, agree = agree }, a => Singleton<FriendModel>.Instance.Requests = ((GC_FriendList_Msg)a).list, ok);
    }

    public void RequestGuildInfo(long guildId, Action ok, Action fail = null, bool wait = false)
    {
        Send(new CG_GuildInfo_Msg { guildId = guildId }, a => Singleton<UnionModel>.Instance.Guilds[guildId] = (GC_GuildInfo_Msg)a, ok, fail);
    }

    public void RequestGuildBoxInfo(Action ok = null)
    {
        Send(new CG_GuildBoxInfo_Msg(), a => Singleton<UnionModel>.Instance.Box = (GC_GuildBox_Msg)a, ok);
    }

    /// <summary>Claims the guild box: its reward shows, then the box's state comes again.</summary>
    public void RequestGuildBoxReward(Action ok)
    {
        Send(new CG_GuildBoxReward_Msg(), Reward(list => Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Get, list, 0)), () => RequestGuildBoxInfo(ok));
    }

    public void RequestGuildCheckList(Action ok, Action fail, bool wait)
    {
        Send(new CG_GuildCheckList_Msg(), a => Singleton<UnionModel>.Instance.CheckList = ((GC_FriendList_Msg)a).list, ok, fail);
    }

    public void RequestAccelerateUpgradeElement(long onlyId, int a, int accelerateType, Action ok, Action fail)
    {
        Singleton<ElementModel>.Instance.AddUpgradeList(onlyId);
        Send(new CG_AccelerateUpgradeElement_Msg { onlyId = onlyId, kind = a, accelerateType = accelerateType }, a2 =>
        {
            Singleton<ElementModel>.Instance.RemoveUpgradeList(onlyId);
            OnElement((GC_Element_Msg)a2);
        }, ok, () =>
        {
            // A refused request leaves the element off the pending list too.
            Singleton<ElementModel>.Instance.RemoveUpgradeList(onlyId);
            if (fail != null)
                fail();
        });
    }

    public void RequestUseSkinFunction(long onlyId, int skinId, bool b, Action ok)
    {
        Send(new CG_UseSkinFunction_Msg { onlyId = onlyId, skinId = skinId, use = b }, a => OnSkin((GC_Element_Msg)a), ok);
    }

    public void RequestBuySkinFunction(int skinId, long onlyId, Action ok)
    {
        Send(new CG_BuySkinFunction_Msg { skinId = skinId, onlyId = onlyId }, a => OnSkin((GC_Element_Msg)a), ok);
    }

    public void RequestSearchOpponent(int type, long uid, Action ok, Action fail = null, bool wait = false)
    {
        Send(new CG_SearchOpponent_Msg { type = type, uid = uid }, a =>
        {
            GC_Opponent_Msg msg = (GC_Opponent_Msg)a;
            Singleton<PlayerModel>.Instance.OnOpponent(msg);
            // No player defends a PVE level (a PVE battle resumed at login); its map level is the level.
            AttackMode.attackType = msg.uid == 0 ? AttackType1.PVE : AttackType1.PVP;
            if (msg.uid == 0)
                PVEModel.Instance.Level = msg.mapLevel;
        }, ok, fail);
    }

    public void RequestOther(long id, Action ok)
    {
        Send(new CG_Other_Msg { id = id }, a => ReplayMode.record = (GC_Replay_Msg)a, ok);
    }

    public void RequestPVEBegin(int type, int level, Action ok)
    {
        Send(new CG_PVEBegin_Msg { type = type, level = level }, a =>
        {
            Singleton<PlayerModel>.Instance.OnOpponent((GC_Opponent_Msg)a);
            PVEModel.Instance.Type = type;
            PVEModel.Instance.Level = level;
            AttackMode.attackType = AttackType1.PVE;
        }, ok);
    }

    /// <summary>A random layout of the player's guards in slot pos, which becomes the enabled one.</summary>
    public void RequestOnekeyLayout(int pos, Action ok, Action fail, bool wait)
    {
        Send(new CG_OnekeyLayout_Msg { pos = pos }, OnRole, ok, fail);
    }

    public void RequestEnableLayout(int pos, Action ok)
    {
        Send(new CG_EnableLayout_Msg { pos = pos }, OnRole, ok);
    }

    /// <summary>Asks for the next map; the layout of it to edit starts new (newMapid), and a refusal gives the board back to editing.</summary>
    public void RequestChangeMap(Action ok)
    {
        Send(new CG_ChangeMap_Msg(), a =>
        {
            newMapid = ((DefenseLayout)a).mapId;
            Singleton<MapModel>.Instance.InitNewMap(newMapid);
        }, ok, () => EditMode.instant.canControl = true);
    }

    /// <summary>A random layout of the guards ids on a map (0: the map being changed to) in newDefense.</summary>
    public void RequestGetOneKeyLayout(int mapId, List<int> ids, Action ok, Action fail, bool wait)
    {
        Send(new CG_GetOneKeyLayout_Msg { mapId = mapId, ids = ids }, a => newDefense = (DefenseLayout)a, ok, fail);
    }

    public void RequestSaveMap(DefenseLayout layout, Action ok, Action fail, bool wait)
    {
        Send(new CG_SaveMap_Msg { layout = layout }, OnRole, ok, fail);
    }

    public void RequestFinishAdvanceMap(DefenseLayout layout, Action ok, Action fail, bool wait)
    {
        Send(new CG_FinishAdvanceMap_Msg { layout = layout }, OnRole, ok, fail);
    }

    /// <summary>Reports a player (type 1: from a battle's solution).</summary>
    public void RequestReport(int type, long uid, Action ok)
    {
        Send(new CG_Report_Msg { type = type, uid = uid }, null, ok);
    }

    /// <summary>Doubles the last attack's gold (useType: 0 a double card, 1 free, 2 an ad); mul gets the multiplier.</summary>
    public void RequestDoubleGold(int useType, Action ok, Action fail = null)
    {
        Send(new CG_DoubleGold_Msg { useType = useType }, OnDouble, ok, fail);
    }

    public void RequestPVEDouble(int type, int level, int star, int useType, Action ok, Action fail = null)
    {
        Send(new CG_PVEDouble_Msg { type = type, level = level, star = star, useType = useType }, OnDouble, ok, fail);
    }

    private static void OnDouble(object a)
    {
        GC_Double_Msg msg = (GC_Double_Msg)a;
        mul = msg.mul;
        Singleton<UserModel>.Instance.UserInfo.doubleCard = msg.doubleCard;
        Singleton<UserModel>.Instance.UpdateGoods(msg.goods);
    }

    /// <summary>Pays for a lost attack's solution and plays it on the defender's layout.</summary>
    public void RequestSeeSolution(long recordId, Action ok)
    {
        Send(new CG_SeeSolution_Msg { recordId = recordId }, OnSolution, ok);
    }

    public void RequestPVESeeSolution(int type, int level, Action ok)
    {
        Send(new CG_PVESeeSolution_Msg { type = type, level = level }, OnSolution, ok);
    }

    private static void OnSolution(object a)
    {
        SolutionMode.record = (GC_Replay_Msg)a;
        Singleton<UserModel>.Instance.UpdateGoods(SolutionMode.record.goods);
        NewSolutionView.FromTo = 2;
        NewSolutionView.UserName = Singleton<PlayerModel>.Instance.PlayerInfo.name;
        NewSolutionView.ID = Singleton<PlayerModel>.Instance.PlayerInfo.uid.ToString();
        DataManager.instant.TransformMode(TransformModeType.ToWatchResulut);
    }

    /// <summary>The player's own logs, for LogView.</summary>
    public void RequestLogs(Action ok)
    {
        Send(new CG_Logs_Msg(), a => LogView.logs = (GC_Log_Msg)a, ok);
    }

    /// <summary>Another player's logs (the test UI), for TestOtherLogs.</summary>
    public void RequestTestLog(long uid, int type, Action ok)
    {
        Send(new CG_TestLog_Msg { uid = uid, type = type }, a => LogView.logs = (GC_Log_Msg)a, ok);
    }

    /// <summary>Leaves an expression on an attack's record, for its defender.</summary>
    public void RequestRemind(long recordId, int expressId, Action ok)
    {
        Send(new CG_Remind_Msg { recordId = recordId, expressId = expressId }, null, ok);
    }
}
