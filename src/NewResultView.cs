/*
 * Drives the result panel shown after an attack, in either PVP or PVE mode as chosen by
 * AttackMode.attackType. ShowUI resets buttons, effects and double flags on each opening, reads
 * the ad settings through GetState and sets captions. Refresh fills the reward labels and stores
 * the gold reward in the gold field, and Show picks the visible buttons and starts the star
 * animation. OnClick dispatches taps: a double request goes to NetMsgControl, and on success
 * OnDoubleFinished multiplies the stored gold. Refresh must therefore run before a double
 * completes, and Init must run before everything else.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One panel object, reached through Instance, is reused for every result, so any state left over
/// from one result must be reset in ShowUI.
/// </summary>
public class NewResultView : APanelBase
{
    /// <summary>
    /// Callback type for OnAttackSuccess, which OnOpenOverEvent fires at most once per assignment.
    /// </summary>
    public delegate void OnAttackSuccessEvent();

    private GameObject Button_Return;
    private GameObject Button_Solution;

    private UILabel Label_GetGold;
    private UILabel Label_PVEGetGold;
    private UILabel Label_GetCup;
    private UILabel Label_Remark;

    private GameObject Item_CatTip;
    private GameObject Item_GoldMaxTip;
    private GameObject Item_GoldMaxTipPVE;
    private GameObject Item_CupMaxTip;
    private GameObject Effect_Fireworks;

    private GameObject Button_Double;//加倍
    private GameObject Button_PVEDouble;
    /// <summary>
    /// Set true by OnDoubleFinished after a PVP double, and reset to false by ShowUI and Refresh.
    /// </summary>
    private UIActiveObj ActObj_IsDouble;//加倍后动画 PVE
    private UIActiveObj ActObj_PVEIsDouble;//加倍后动画PVP

    private StarItem Item_Star;

    /// <summary>
    /// Counts Label_GetGold up from 0 to the PVP reward in Refresh, and from gold to gold times the
    /// multiplier after a double.
    /// </summary>
    private TweenNum growTween;
    private TweenNum growTweenPVE;

    private GameObject star1;
    private GameObject star2;
    private GameObject star3;
    /// <summary>
    /// Filled by Init with the three star objects in order. PlayStarEffect indexes it directly, so
    /// star counts must stay within 0 to 3.
    /// </summary>
    private List<GameObject> stars = new List<GameObject>(3);

    /// <summary>
    /// Shows the multiplier text after a PVP double; jibeiPVE does the same for PVE.
    /// </summary>
    private UILabel jibei;
    private UILabel jibeiPVE;
    private TweenScale remarkTween;

    private GameObject w;
    private GameObject effect;

    private GameObject effectPve;

    private GameObject Remind;//反馈摁钮

    /// <summary>
    /// Reset to false by ShowUI and set to true both when a double request is sent and when it
    /// succeeds.
    /// </summary>
    private bool usedDoubleCard;
    private GameObject Next_Button_PVE;
    private GameObject Next_Button_PVP;
    /// <summary>
    /// Shows the map cost configured for the player's current map level in PVP.
    /// </summary>
    private UILabel NextCost;

    /// <summary>
    /// Static, so the count of Remind taps carries across openings; it is only ever incremented.
    /// </summary>
    private static int remindCount = 0;

    public NewResultView()
    {
        isFilm = true;
        isCommon = true;
    }

    /// <summary>
    /// Every caller gets the same object held by Singleton&lt;NewResultView&gt;.
    /// </summary>
    public static NewResultView Instance
    {
        get { return Singleton<NewResultView>.Instance; }
    }

    /// <summary>
    /// Looks up each child widget by name and caches it. The other methods use these fields without
    /// null checks, so this must run first.
    /// </summary>
    public override void Init()
    {
        base.Init();

        Button_Return = Control("Button_Return");
        Button_Solution = Control("Button_Solution");
        Button_Double = Control("Button_Double");
        Button_PVEDouble = Control("Button_PVEDouble");
        Remind = Control("Button_Remind");
        Btn_AdsFree = Control("Button_FreeDouble");
        Btn_PveAdsFree = Control("Button_PVEFreeDouble");
        // The two next buttons get their click handler bound here. The other buttons are bound in
        // AddEventListener.
        Next_Button_PVP = UIUtility.BindClickEvent(Trans, "Button_Next", OnClick, true);
        Next_Button_PVE = UIUtility.BindClickEvent(Trans, "Button_NextCheckpoint", OnClick, true);

        Label_GetGold = UIUtility.GetComponent<UILabel>(Trans, "Label_GetGold");
        Label_PVEGetGold = UIUtility.GetComponent<UILabel>(Trans, "Label_PVEGetGold");
        Label_GetCup = UIUtility.GetComponent<UILabel>(Trans, "Label_GetCup");
        Label_Remark = UIUtility.GetComponent<UILabel>(Trans, "Label_Remark");

        // The tweens live on the labels themselves, so the labels must be found before this point.
        growTween = Label_GetGold.GetComponent<TweenNum>();
        growTweenPVE = Label_PVEGetGold.GetComponent<TweenNum>();
        remarkTween = Label_Remark.GetComponent<TweenScale>();

        Item_CatTip = UIUtility.Control("Item_CatTip", m_gameobj);
        Item_GoldMaxTip = UIUtility.Control("Item_GoldMaxTip", m_gameobj);
        Item_GoldMaxTipPVE = Control("Item_GoldMaxTipPVE");
        Item_CupMaxTip = UIUtility.Control("Item_CupMaxTip", m_gameobj);
        Effect_Fireworks = UIUtility.Control("Effect_Fireworks", m_gameobj);

        Item_Star = new StarItem();
        Item_Star.setObj(UIUtility.Control("Item_Star", m_gameobj));

        ActObj_IsDouble = UIUtility.GetComponent<UIActiveObj>(Trans, "Button_Double");
        ActObj_PVEIsDouble = UIUtility.GetComponent<UIActiveObj>(Trans, "Button_PVEDouble");
        NextCost = UIUtility.GetComponent<UILabel>(Trans, "NextCost");
        effect = UIUtility.Control("DoubleEffect", m_gameobj);
        effectPve = Control("DoubleEffectPVE");
        star1 = UIUtility.Control("StarExpolde1", m_gameobj);
        star2 = UIUtility.Control("StarExpolde2", m_gameobj);
        star3 = UIUtility.Control("StarExpolde3", m_gameobj);
        jibei = GetComponent<UILabel>("jibei");
        jibeiPVE = GetComponent<UILabel>("jibeiPVE");
        // Clearing first keeps the list at exactly three entries if Init runs again.
        stars.Clear();
        stars.Add(star1);
        stars.Add(star2);
        stars.Add(star3);

        // Caption labels inside the buttons and tips; RefreshLabel fills them with localized text.
        label_return = UIUtility.GetComponent<UILabel>(Button_Return.transform, "Label");
        label_message = UIUtility.GetComponent<UILabel>(Remind.transform, "Label");
        label_watch = UIUtility.GetComponent<UILabel>(Button_Solution.transform, "Label");
        label_tips = Item_CatTip.GetComponent<UILabel>();
        lb_double = UIUtility.GetComponent<UILabel>(Button_Double.transform, "Label");
        lb_doublePVE = UIUtility.GetComponent<UILabel>(Button_PVEDouble.transform, "Label");
        lb_GoldMaxTip = Item_GoldMaxTip.GetComponent<UILabel>();
        lb_GoldMaxTipPVE = Item_GoldMaxTipPVE.GetComponent<UILabel>();
        lb_CupMaxTip = Item_CupMaxTip.GetComponent<UILabel>();
        lb_nextbtn = UIUtility.GetComponent<UILabel>(Next_Button_PVE.transform, "Label");
        lb_nextpvp = UIUtility.GetComponent<UILabel>(Next_Button_PVP.transform, "Label");
        lb_free = UIUtility.GetComponent<UILabel>(Btn_AdsFree.transform, "Label");
        lb_pvefree = UIUtility.GetComponent<UILabel>(Btn_PveAdsFree.transform, "Label");

        rightAnchor = UIUtility.GetComponent<UIAnchor>(Trans, "Right");
        // GetState splits the platform value of this constant into the free-double and ad-double
        // flags.
        adsHor = Singleton<TCommonConstantHorizManager>.Instance.GetItem(CommonConstType.AdsPlatformConsist);
    }

    /// <summary>
    /// Moves the right-side group 75 pixels left when AnchorMgr reports right landscape, and resets
    /// it to 0 otherwise. Nothing happens while the panel is closed, the anchor is missing or
    /// AnchorMgr says no anchoring is needed.
    /// </summary>
    public void RefreshAnchor()
    {
        if (!IsOpen)
        {
           return;
        }
        if (rightAnchor == null)
        {
            return;
        }
        if (!Singleton<AnchorMgr>.Instance.NeedSetAnchor)
        {
            return;
        }
        int offsetX = Singleton<AnchorMgr>.Instance.IsScapeRight ? -75 : 0;
        rightAnchor.pixelOffset.Set(offsetX, 0);
        // Enabling the anchor makes it reposition with the new offset.
        rightAnchor.enabled = true;
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Return, OnClick, true);
        UIUtility.BindClickEvent(Button_Solution, OnClick, true);
        UIUtility.BindClickEvent(Button_Double, OnClick, true);
        UIUtility.BindClickEvent(Button_PVEDouble, OnClick, true);
        UIUtility.BindClickEvent(Remind, OnClick, true);
        UIUtility.BindClickEvent(Btn_AdsFree,OnClick,true);
        UIUtility.BindClickEvent(Btn_PveAdsFree,OnClick,true);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Return);
        UIUtility.RemoveClickEvent(Button_Solution);
        UIUtility.RemoveClickEvent(Button_Double);
    }

    /// <summary>
    /// Chooses the visible double, ad and solution buttons for this result, then schedules the star
    /// animation. GetState runs first, because the ad button depends on isAds.
    /// </summary>
    public void Show()
    {
        Label_Remark.gameObject.SetActive(false);
        GetState();
        if (AttackMode.attackType == AttackType1.PVP)
        {
            int addCup = Singleton<PlayerModel>.Instance.PlayerInfo.rewardList[Singleton<PlayerModel>.Instance.Stars].cup;
            UIUtility.Safe_NGUI(ref Label_Remark, CityInterface.GetStarRemark(Singleton<PlayerModel>.Instance.Stars));

            Button_PVEDouble.SetActive(false);
            Btn_PveAdsFree.SetActive(false);

            //星级1不能双倍，双倍了就变3星了，不符合玩家预期
            Button_Double.SetActive(Singleton<PlayerModel>.Instance.Stars >= 1 
                && !Singleton<UserModel>.Instance.IsGoldFull && (NewResultView.reslutMode == ResultMode.Search));
            // The ad double needs everything the paid double needs, plus ads enabled and at least
            // one ad use left.
            Btn_AdsFree.SetActive(Singleton<PlayerModel>.Instance.Stars >= 1 
                && !Singleton<UserModel>.Instance.IsGoldFull && (NewResultView.reslutMode == ResultMode.Search) 
                && isAds && Singleton<AdsMgr>.Instance.AdsCarCount > 0);
            // Viewing the solution is offered only after a zero-star attack, and in PVP only in
            // Search mode.
            Button_Solution.SetActive(Singleton<PlayerModel>.Instance.Stars == 0 && (NewResultView.reslutMode == ResultMode.Search));
            // Hands PlayStarEffect and the star count to DataManager.DelayFuncHandle to run the
            // star animation.
            DataManager.instant.DelayFuncHandle(PlayStarEffect, Singleton<PlayerModel>.Instance.Stars);  
        }
        else
        {
            UIUtility.Safe_NGUI(ref Label_Remark, CityInterface.GetStarRemark(PVEModel.Instance.win.star));
            Button_Double.SetActive(false);
            Btn_AdsFree.SetActive(false);
            //星级1不能双倍，双倍了就变3星了，不符合玩家预期
            Button_PVEDouble.SetActive(PVEModel.Instance.win.star >= 1 && !Singleton<UserModel>.Instance.IsGoldFull);
            Btn_PveAdsFree.SetActive(PVEModel.Instance.win.star >= 1 && !Singleton<UserModel>.Instance.IsGoldFull&&isAds&&Singleton<AdsMgr>.Instance.AdsCarCount>0);
            DataManager.instant.DelayFuncHandle(PlayStarEffect, PVEModel.Instance.win.star);
            Button_Solution.SetActive(PVEModel.Instance.win.star == 0);
        }
    }

    /// <summary>
    /// Puts the panel in a neutral state on every opening. It hides the double and ad buttons,
    /// stars, remark and effects, and clears the double flags so a new result can be doubled again.
    /// </summary>
    public override void ShowUI(string uiName, bool isPlayTween = true)
    {
        base.ShowUI(uiName, isPlayTween);

        Button_Double.SetActive(false);
        Button_PVEDouble.SetActive(false);
        Btn_AdsFree.SetActive(false);
        Btn_PveAdsFree.SetActive(false);
        RefreshAnchor();
        foreach (var star in stars)
        {
            star.gameObject.SetActive(false);
        }
        Label_Remark.gameObject.SetActive(false);

        effect.SetActive(false);
        effectPve.SetActive(false);
        Effect_Fireworks.SetActive(false);
        AttackMode.instant.canControl = false;

        Singleton<PlayerModel>.Instance.IsEat = false;

        ActObj_IsDouble.value = false;
        ActObj_PVEIsDouble.value = false;
        usedDoubleCard = false;

        GetState();
        // Runs after GetState because the double captions depend on isfree.
        RefreshLabel();
    }

    /// <summary>
    /// Fills the reward numbers for the current mode and sets gold, which OnDoubleFinished later
    /// multiplies. It also shows the gold-cap tips and plays the sound for the star count.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();

        // Only hidden here; Show decides whether it comes back.
        Button_Solution.SetActive(false);
        if (AttackMode.attackType == AttackType1.PVP)
        {
            Remind.SetActive(true);
            NextCost.text =
                CityInterface.GetNumberSettingValue(NumsettingType.MapCostAndLevel, Singleton<UserModel>.Instance.MapLevel)
                    .ToString();
            // The PVP next button appears once the player's map level reaches the configured open
            // level, and only in Search mode. int.Parse throws if that setting is not numeric.
            Next_Button_PVP.SetActive(int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(CommonConstType.PVPSearchMapOpenLV).value) <= Singleton<UserModel>.Instance.MapLevel && NewResultView.reslutMode == ResultMode.Search);
            Next_Button_PVE.SetActive(false);
           
            // rewardList is indexed by star count, so it needs an entry at every index from 0 up
            // to the highest star count.
            int addCup = Singleton<PlayerModel>.Instance.PlayerInfo.rewardList[Singleton<PlayerModel>.Instance.Stars].cup;
            gold = Singleton<PlayerModel>.Instance.PlayerInfo.rewardList[Singleton<PlayerModel>.Instance.Stars].gold;

            // After the reversal, the loop takes the count of the first entry whose consume value
            // is reached by the player's cups plus this reward. For example, with 90 cups, addCup
            // 15 and reversed thresholds "200" then "100", 105 fails 200 and passes 100, so
            // nextOpenMap becomes the second entry's count. If no entry matches, nextOpenMap stays
            // 0.
            var mapOpenSettings = Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(20);
            mapOpenSettings.Reverse();

            int nextOpenMap = 0;
            for (int i = 0; i < mapOpenSettings.Count; i++)
            {
                if ((Singleton<UserModel>.Instance.Cup + addCup) >= int.Parse(mapOpenSettings[i].consume))
                {
                    nextOpenMap = mapOpenSettings[i].count;
                    break;
                }
            }

            Label_GetGold.gameObject.SetActive(true);
            Label_GetCup.gameObject.SetActive(true);
            Label_GetCup.text = addCup + string.Empty;
            // The cup tip shows only when the cups after this reward would open a map above the
            // current map level.
            Item_CupMaxTip.SetActive(nextOpenMap > Singleton<UserModel>.Instance.MapLevel);
            UIUtility.Safe_NGUI(ref Label_Remark, CityInterface.GetStarRemark(Singleton<PlayerModel>.Instance.Stars));
            Item_CatTip.SetActive(Singleton<PlayerModel>.Instance.Stars < 3);
            Label_GetGold.text = gold + string.Empty;
            Label_PVEGetGold.gameObject.SetActive(false);
            // The tween is reset before its range is set so each result counts up again from 0.
            growTween.ResetToBeginning();
            growTween.from = 0;
            growTween.to = gold;
            growTween.PlayForward();
        }
        else
        {
            Remind.SetActive(false);
            Next_Button_PVP.SetActive(false);
            // Shows the PVE next button only for a win with stars, and only while the configured
            // open level exceeds Level + 1. For example, with a setting of 10, Level 8 shows it
            // (10 > 9), but Level 9 does not (10 > 10 is false).
            Next_Button_PVE.SetActive(PVEModel.Instance.win.star > 0 && int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(CommonConstType.PVESearchMapOpenLV).value) > (PVEModel.Instance.Level + 1));
            Label_GetCup.gameObject.SetActive(false);
            // The first reward item's amount is treated as the gold reward; an empty reward list
            // gives 0.
            if (PVEModel.Instance.win.reward.Count > 0)
            {
                gold = PVEModel.Instance.win.reward[0].itemNum;
            }
            else
            {
                gold = 0;
            }
            Item_CupMaxTip.SetActive(false);
            Label_PVEGetGold.gameObject.SetActive(true);
            UIUtility.Safe_NGUI(ref Label_Remark, CityInterface.GetStarRemark(PVEModel.Instance.win.star));
            Item_CatTip.SetActive(PVEModel.Instance.win.star < 3);
            Label_GetGold.gameObject.SetActive(false);
            Label_PVEGetGold.text = gold + string.Empty;
            growTweenPVE.ResetToBeginning();
            growTweenPVE.from = 0;
            growTweenPVE.to = gold;
            growTweenPVE.PlayForward() ;
        }

        // The cap tip appears when the stored gold plus this reward reaches capacity, shown only
        // on the current mode's tip. For example, 900 + 150 against a capacity of 1000 shows it.
        Item_GoldMaxTip.SetActive(Singleton<UserModel>.Instance.GrowGold + gold >= Singleton<ElementModel>.Instance.GoldCapacity && (AttackMode.attackType == AttackType1.PVP));
        Item_GoldMaxTipPVE.SetActive(Singleton<UserModel>.Instance.GrowGold + gold >= Singleton<ElementModel>.Instance.GoldCapacity && (AttackMode.attackType == AttackType1.PVE));
        ActObj_IsDouble.value = false;
        ActObj_PVEIsDouble.value = false;
        // Music stops before the result sound plays.
        Notification.Push(NotificationType.Sounds, SoundsEvent.StopMusic);
        int starNum = 0;
        if (AttackMode.attackType == AttackType1.PVP)
        {
            starNum = Singleton<PlayerModel>.Instance.Stars;
        }
        else
        {
            starNum = PVEModel.Instance.win.star;
        }

        // A star count outside 0 to 3 plays no result sound.
        switch (starNum)
        {
            case 0:
                Notification.Push<string>(NotificationType.Sounds, (int)SoundType.Effect, "fail");
                break;
            case 1:
                Notification.Push<string>(NotificationType.Sounds, (int)SoundType.Effect, "winstar_1_star");
                break;
            case 2:
                Notification.Push<string>(NotificationType.Sounds, (int)SoundType.Effect, "winstar_2_star");
                break;
            case 3:
                Notification.Push<string>(NotificationType.Sounds, (int)SoundType.Effect, "winstar_3_star");
                break;
        }
    }

    /// <summary>
    /// Splits the platform value on '_'. The first part being "1" allows a free double while free
    /// uses remain, and the second part being "1" allows the ad double while ad uses remain. For
    /// example, "1_0" sets only isfree. The value needs at least two parts, or arr[1] throws.
    /// </summary>
    private void GetState()
    {
        string value = GameConst.GetPlatformValue(adsHor.value);
        string[] arr = value.Split('_');
        isfree = arr[0].Equals("1") && Singleton<AdsMgr>.Instance.FreeCarCount > 0;
        isAds = arr[1].Equals("1") && Singleton<AdsMgr>.Instance.AdsCarCount > 0;
    }

    public void ResetRemind()
    {
        Remind.SetActive(false);
    }
    /// <summary>
    /// Reveals the stars one at a time, 0.35 s apart; a null entry is skipped without waiting. The
    /// remark then scales in, and 0.35 s later fireworks and their sound play only if there is at
    /// least one star. With 3 stars, the remark appears after about 1.05 s and the fireworks at
    /// about 1.4 s.
    /// </summary>
    IEnumerator PlayStarEffect(int starNum)
    {
        //显示星星
        for (int i = 0; i < starNum; ++i)
        {
            if (stars[i] != null)
            {
                stars[i].SetActive(true);
                yield return new WaitForSeconds(0.35f);
            }
        }
        Label_Remark.gameObject.SetActive(true);
        remarkTween.ResetToBeginning();
        remarkTween.PlayForward();
        yield return new WaitForSeconds(0.35f);
        Effect_Fireworks.SetActive(starNum >= 1);       
        if (starNum >= 1)
        {
            Notification.Push<string>(NotificationType.Sounds, (int)SoundType.Effect, "winFire");
        }
    }

    /// <summary>
    /// The base handler runs first, and CanClick can then block every button on this panel.
    /// </summary>
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
        {
            return;
        }
        if (obj.Equals(Button_Return))
        {
            CloseUI();
            DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
            // Clears the LocalCostStone flag on PlayerModel when leaving for home.
            Singleton<PlayerModel>.Instance.LocalCostStone = false;
        }
        else if (obj.Equals(Remind))
        {
            ++remindCount;
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.RemindView);
        }
        else if (obj.Equals(Button_Double) || obj.Equals(Button_PVEDouble))
        {
            // Doubling goes through once per open. usedDoubleCard is set when the request is sent,
            // so a second tap before the reply sends nothing; a refusal clears it again.
            if (usedDoubleCard)
                return;
            // Passed as the failure callback, so a refused request lets the player try to double
            // again.
            System.Action refused = delegate { usedDoubleCard = false; };

            // Without a double card or a free use, the player is first offered a card to buy,
            // priced by the BaoJiKa entry's need. Confirming sends the double with free flag 0.
            if (Singleton<UserModel>.Instance.UserInfo.doubleCard < 1 && !isfree)
            {
                NewTipView.Instance.ShowTip(TipType.LackRes, StrUtil.GetText("购买暴击卡"),
                                            StrUtil.GetText("购买一张暴击卡?"),
                                            delegate
                                                {
                                                    usedDoubleCard = true;
                                                    if (AttackMode.attackType == AttackType1.PVP)
                                                    {
                                                        Singleton<NetMsgControl>.Instance.RequestDoubleGold(
                                                            0, delegate
                                                                   {
                                                                       OnDoubleFinished(NetMsgControl.mul);
                                                                   }, refused);
                                                    }
                                                    else
                                                    {
                                                        Singleton<NetMsgControl>.Instance.RequestPVEDouble(PVEModel.Instance.Type, PVEModel.Instance.Level,PVEModel.Instance.win.star,0,
                                                             delegate
                                                             {
                                                                 OnDoubleFinished(NetMsgControl.mul);
                                                             }, refused);
                                                    }
                                                },
                                            null, (int) BuyType.Card,
                                            Singleton<TMiaoElfManager>.Instance.GetItem((int) MiaoElfType.BaoJiKa)
                                                                      .need);
            }
            else
            {
                // 1 asks the server to use a free double; 0 spends a double card.
                int freeUse = isfree && Singleton<AdsMgr>.Instance.FreeCarCount > 0 ? 1 : 0;
                usedDoubleCard = true;
                if (AttackMode.attackType == AttackType1.PVP)
                {
                    Singleton<NetMsgControl>.Instance.RequestDoubleGold(freeUse, delegate
                    {
                        if (isfree)
                        {
                            // The local free-use count drops only after the server accepts.
                            Singleton<AdsMgr>.Instance.FreeCarCount--;
                        }
                        OnDoubleFinished(NetMsgControl.mul);
                    }, refused);
                    // The ad button is hidden once a double is sent, since only one double is
                    // allowed per opening.
                    Btn_AdsFree.SetActive(false);
                }
                else
                {
                    Singleton<NetMsgControl>.Instance.RequestPVEDouble(PVEModel.Instance.Type, PVEModel.Instance.Level, PVEModel.Instance.win.star,freeUse,
                          delegate
                          {
                              if (isfree)
                              {
                                  Singleton<AdsMgr>.Instance.FreeCarCount--;
                              }
                              OnDoubleFinished(NetMsgControl.mul);
                          }, refused);
                    Btn_PveAdsFree.SetActive(false);
                }
            }

        }
        else if (obj.Equals(Button_Solution))
        {
            // For PVE, the cost comes from the stage's solutionConsume. For PVP, every setting of
            // type SolutionConsumeAndLevel is scanned for the current map level; the last match
            // wins, and the cost stays 0 if nothing matches.
            int costCount = 0;
            if (AttackMode.attackType == AttackType1.PVE)
            {
                TPve tPve = Singleton<TPveManager>.Instance.GetItem(PVEModel.Instance.Level);
                costCount = System.Convert.ToInt32(tPve.solutionConsume);
            }
            else
            {
                var consume = Singleton<TCommonNumberSettingManager>.Instance.GetAllItem();
                foreach (TCommonNumberSetting t in consume)
                {
                    if ((int)NumsettingType.SolutionConsumeAndLevel == t.type && Singleton<PlayerModel>.Instance.MapLevel == t.count)
                    {
                        costCount = System.Convert.ToInt32(t.consume);
                    }
                }
            }

            // Asks for confirmation at costCount gold. The panel closes only after the server
            // answers the solution request successfully.
            NewTipView.Instance.ShowTip(TipType.LackRes,
                                        StrUtil.GetText("观看解法"), 
                                        StrUtil.GetText("确定观看解法，对手会获得一些钻石!"),
                                        delegate
                                        {
                    if (AttackMode.attackType == AttackType1.PVP)
                    {
                        Singleton<NetMsgControl>.Instance.RequestSeeSolution(Singleton<PlayerModel>.Instance.
                                                                                 AtttackRecordID,
                                                                             delegate { CloseUI(); });   
                    }
                    else
                    {
                        Singleton<NetMsgControl>.Instance.RequestPVESeeSolution(PVEModel.Instance.Type, PVEModel.Instance.Level,
                            delegate { CloseUI(); });
                    }
                    
                                        },
                                        null, (int)BuyType.Gold, costCount);
        }
          else if (obj.Equals(Next_Button_PVP))
        {
            // Searches for the next opponent after a 0.3 s delay.
            DataManager.instant.DelayFuncHandle(0.3f,
                                                delegate
                                                {
                    BattleInterface.NormalSearchOpponet();
                                                });
        }
        else if (obj.Equals(Next_Button_PVE))
        {
            DataManager.instant.DelayFuncHandle(0.3f,
                                                delegate
                                                {
                                                    // Level is raised before the request, so the begin
                                                    // request names the next stage. It stays raised
                                                    // whatever the server replies.
                                                    PVEModel.Instance.Level++;

                                                    Singleton<NetMsgControl>.Instance.RequestPVEBegin(
                                                        PVEModel.Instance.Info.type, PVEModel.Instance.Level,
                                                        delegate
                                                        {
                                                            AttackMode.attackType = AttackType1.PVE;
                                                            DataManager.instant.TransformMode(TransformModeType.ToNormalAttackMode);
                                                        });
                                                });
        }
        else if (obj.Equals(Btn_AdsFree) || obj.Equals(Btn_PveAdsFree))
        {
            // Both ad buttons go through ShowAds, which decides whether watching leads to a
            // double.
            ShowAds();
        }
    }

    /// <summary>
    /// Animates the gold from the stored reward to the reward times mul. For example, gold 120 with
    /// mul 2 counts from 120 to 240. It then shows the double effect and rechecks the gold-cap tip.
    /// </summary>
    private void OnDoubleFinished(int mul)
    {
        if (AttackMode.attackType == AttackType1.PVP)
        {
            jibei.text = StrUtil.GetText("已加{0}倍", mul);
            growTween.from = gold;
            growTween.to = gold * mul;
            growTween.ResetToBeginning();
            growTween.PlayForward();
            effect.SetActive(true);
            ActObj_IsDouble.value = true;
        }
        else
        {
            jibeiPVE.text = StrUtil.GetText("已加{0}倍", mul);
            growTweenPVE.from = gold;
            growTweenPVE.to = gold * mul;
            growTweenPVE.ResetToBeginning();
            growTweenPVE.PlayForward();
            ActObj_PVEIsDouble.value = true;
            effectPve.SetActive(true);
        }
        // This recheck reads GrowGold as the server's answer to the double left it, and sets the
        // tip of this result's mode.
        Item_GoldMaxTip.SetActive(Singleton<UserModel>.Instance.GrowGold >= Singleton<ElementModel>.Instance.GoldCapacity && (AttackMode.attackType == AttackType1.PVP));
        Item_GoldMaxTipPVE.SetActive(Singleton<UserModel>.Instance.GrowGold >= Singleton<ElementModel>.Instance.GoldCapacity && (AttackMode.attackType == AttackType1.PVE));
        // Leaves the flag set so any later double tap is ignored until ShowUI resets it.
        usedDoubleCard = true;
    }

    #region 广告
    private GameObject Btn_AdsFree;
    private GameObject Btn_PveAdsFree;
    private UIAnchor rightAnchor;
    private TCommonConstantHoriz adsHor;
    /// <summary>
    /// Both are set by GetState from the ad constant and the remaining use counts.
    /// </summary>
    private bool isAds;
    private bool isfree;
    /// <summary>
    /// The current result's gold reward, set in Refresh and read by OnDoubleFinished.
    /// </summary>
    private int gold;
    private UILabel lb_free;
    private UILabel lb_pvefree;
    /// <summary>
    /// When ad doubling is unavailable, the ad is still shown and counted but no double is
    /// requested. Otherwise, finishing the ad sends a double request marked as an ad use.
    /// </summary>
    private void ShowAds()
    {
        if (!isAds || Singleton<AdsMgr>.Instance.AdsCarCount <= 0)
        {
            Singleton<AdsMgr>.Instance.ShowAds(() =>
            {
                Singleton<AdsMgr>.Instance.AdsCount++;
            });
        }
        else
        {
            Singleton<AdsMgr>.Instance.ShowAds(() =>
                                               {
                                                   Singleton<AdsMgr>.Instance.AdsCount++;
                                                   sendToServer(UseType.ads);
                                               });
        }
    }

    /// <summary>
    /// Sends a double request marked with useType, with no failure callback. usedDoubleCard is set
    /// only when the reply arrives, through OnDoubleFinished. On success, one ad use is subtracted
    /// locally if isAds holds.
    /// </summary>
    private void sendToServer(UseType useType)
    {
        if (AttackMode.attackType == AttackType1.PVP)
        {
            Singleton<NetMsgControl>.Instance.RequestDoubleGold((int)useType, delegate
            {
                if (isAds)
                {
                    Singleton<AdsMgr>.Instance.AdsCarCount--;
                }
                OnDoubleFinished(NetMsgControl.mul);
            });
            Btn_AdsFree.SetActive(false);
        }
        else
        {
            Singleton<NetMsgControl>.Instance.RequestPVEDouble(PVEModel.Instance.Type, PVEModel.Instance.Level, PVEModel.Instance.win.star, (int)useType,
                  delegate
                  {
                      if (isAds)
                      {
                          Singleton<AdsMgr>.Instance.AdsCarCount--;
                      }
                      OnDoubleFinished(NetMsgControl.mul);
                  });
            Btn_PveAdsFree.SetActive(false);
        }
    }
    #endregion
    public override void CloseUI()
    {
        base.CloseUI();
    }

    /// <summary>
    /// One-shot callback fired when the panel finishes opening during a guide.
    /// </summary>
    public NewResultView.OnAttackSuccessEvent OnAttackSuccess;
    public override void OnOpenOverEvent()
    {
        base.OnOpenOverEvent();

        // Fires only while a guide is showing, then clears itself. Outside a guide, the callback
        // is kept for a later opening.
        if (Singleton<GuideModel>.Instance.showGuide && OnAttackSuccess != null)
        {
            OnAttackSuccess();
            OnAttackSuccess = null;
        }
    }

    #region

    private UILabel label_return;
    private UILabel label_message;
    private UILabel label_watch;
    private UILabel label_tips;
    private UILabel lb_double;
    private UILabel lb_doublePVE;
    private UILabel lb_GoldMaxTip;
    private UILabel lb_GoldMaxTipPVE;
    private UILabel lb_CupMaxTip;
    private UILabel lb_nextbtn;
    private UILabel lb_nextpvp;

    /// <summary>
    /// Static. In PVP, the double, solution and next buttons appear only in Search mode.
    /// </summary>
    public static ResultMode reslutMode = ResultMode.Search;

    #endregion

    /// <summary>
    /// The double captions depend on isfree, so GetState has to run before this to show the right
    /// text.
    /// </summary>
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref label_return, StrUtil.GetText("返回"));
        UIUtility.Safe_NGUI(ref label_message, StrUtil.GetText("留言"));
        UIUtility.Safe_NGUI(ref label_watch, StrUtil.GetText("观看解法"));
        UIUtility.Safe_NGUI(ref label_tips, StrUtil.GetText("升级喵喵更容易拿到3星"));
        UIUtility.Safe_NGUI(ref lb_double, isfree ? StrUtil.GetText("免费加倍") : StrUtil.GetText("加倍?"));
        UIUtility.Safe_NGUI(ref lb_doublePVE, isfree ? StrUtil.GetText("免费加倍") : StrUtil.GetText("加倍?"));
        UIUtility.Safe_NGUI(ref lb_nextbtn, StrUtil.GetText("下一关"));
        UIUtility.Safe_NGUI(ref lb_nextpvp, StrUtil.GetText("下一个"));
        UIUtility.Safe_NGUI(ref lb_GoldMaxTip, StrUtil.GetText("金币达上限，请升级宝箱"));
        UIUtility.Safe_NGUI(ref lb_GoldMaxTipPVE, StrUtil.GetText("金币达上限，请升级宝箱"));
        UIUtility.Safe_NGUI(ref lb_CupMaxTip, StrUtil.GetText("奖杯达到条件，可以晋级啦"));
        UIUtility.Safe_NGUI(ref lb_free, StrUtil.GetText("观影加倍"));
        UIUtility.Safe_NGUI(ref lb_pvefree, StrUtil.GetText("观影加倍"));
    }
}
