/*
 * Pop-up menu shown for a selected element or unit, built from a list of menu type ids and drawn
 * by CultivateChooseItem entries in a grid. RefreshContent resolves the element info and gets the
 * menu ids for its type from CultivateModel. It filters those ids by upgrade, vision and timer
 * state, refreshes the grid and sends one context hashtable to the entries. Then it opens, closes
 * or snaps the menu. itemIsShow records whether the menu is open and dataInfo which element it
 * shows; together they decide the next animation, the selection effect and whether account updates
 * rebuild the entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Studio.Account;
using UnityEngine;

/// <summary>
/// 修整页面: 父元素菜单
/// </summary>
public class CultivateChooseView : APanelBase {

    /// <summary>
    /// UI按钮
    /// </summary>
    private GameObject Button_Close;
    private GameObject Mask;

    private UIGrid _grid;
    private GameObject _item;
    // 材料
    private UIGridGroup<CultivateChooseItem> itemGroup;

    private UIPlayTween playTween;

    /// <summary>
    /// The element the menu was last filled for; it is compared before being overwritten to choose
    /// the tween direction.
    /// </summary>
    public TElement dataInfo;  // 记录元素信息

    /// <summary>
    /// 过度动画为打开完毕Item置后
    /// </summary>
    private bool itemIsShow = false;

    Vector2 item;

    private UIGrid grid;

    private testChoose test;

    private int actionType;

    // data
    private List<int> itemDataList;

    /// <summary>
    /// The arguments of the last RefreshContent, kept so that UpdateChildItem can rebuild the
    /// entries with fresh data.
    /// </summary>
    private ElementDataInfo tempEleDataInfo;// 临时变量
    private UnitsData tempUnitData;

    public CultivateChooseView () {
        isFilm = true;
        IsFirstOrder = true;
    }

    public static CultivateChooseView Instance {
        get {
            return Singleton<CultivateChooseView>.Instance;
        }
    }

    /// <summary>
    /// 选项菜单开启状态
    /// </summary>
    public bool panelIsShow {
        // Also false before the panel object exists.
        get { return m_gameobj != null && itemIsShow; }
    }

    /// <summary>
    /// 选项UI面板是否已显示
    /// </summary>
    public bool ItemIsShow {
        get {
            return itemIsShow;
        }
    }
    #region --- 初始化
    public override void Init () {
        base.Init();
        Button_Close = UIUtility.Control("Button_Close", m_gameobj);
        Mask = UIUtility.Control("Mask", m_gameobj);
        grid = UIUtility.GetComponent<UIGrid>(Trans, "grid");

        itemGroup = new UIGridGroup<CultivateChooseItem>();
        itemGroup.setObj(grid.gameObject, SortUtility.SortByNameUp);
        playTween = UIUtility.GetComponent<UIPlayTween>(Trans, "CenterPosHolder");

        test = Trans.GetComponent<testChoose>();
    }

    /// <summary>
    /// 添加监听
    /// </summary>
    public override void AddEventListener () {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Close, OnClick);
        UIUtility.BindClickEvent(Mask, OnClick);
        itemGroup.AddEventListener();

        // Account updates rebuild the entries only while the menu is open; see OnHandle.
        EventDispatcher.Instance.AddEventListener(GameEvent.Game_Account_Update, OnHandle);
    }

    public override void RemoveEventListener () {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Close);
        UIUtility.RemoveClickEvent(Mask);
        itemGroup.RemoveEventListener();
        EventDispatcher.Instance.RemoveEventListener(GameEvent.Game_Account_Update, OnHandle);
    }

    public override void OnHandle ( BaseEvent evt ) {
        if (ItemIsShow) {
            UpdateChildItem();
        }
    }

    /// <summary>
    /// 背包数据加载，修整菜单数据更新
    /// </summary>
    public void RefreshContent ( ElementDataInfo info, UnitsData unitData, bool isLongpress = false, bool needTween = true ) {
        tempEleDataInfo = info;
        tempUnitData = unitData;

        // Without info, the element is looked up by the unit's onlyId. unitData is read
        // unconditionally for actionType below, so it must be non-null.
        if (info == null) {
            info = Singleton<ElementModel>.Instance.GetElementInfoById(unitData.onlyId);
        }

        // A unit with no element info gets UnitType.None, and its element is the guard matching
        // the unit's type.
        UnitType uType = info == null && unitData != null ? UnitType.None : info.type;

        TElement element = info == null ? Singleton<TSelfElementMgr>.Instance.GetGuardByActionType(unitData.type) : info.Table;

        itemDataList = Singleton<CultivateModel>.Instance.getNameListByType(uType);
        actionType = unitData.type;

        #region --- 过滤菜单项
        // Removes the ids that do not apply to this element's current state; the list is changed
        // in place.
        itemDataList = RefreshListValue(itemDataList, info);
        #endregion

        if (itemDataList == null) {
            DoCloseUI();
        }

        itemGroup.DefaultRefresh(itemDataList);

        // The keys match those read in CultivateChooseItem.getPara; a long-press refresh tells the
        // entries not to animate.
        Hashtable ht = new Hashtable();
        ht["ElementDataInfo"] = info;
        ht["Type"] = uType;
        ht["UnitsData"] = unitData;
        ht["count"] = itemDataList.Count;
        ht["animi"] = !isLongpress;
        itemGroup.sendPara(ht);

        // CultivateModel keeps the unit so that refreshItemName can reuse it.
        Singleton<CultivateModel>.Instance.curUnitData = unitData;

        Singleton<UserModel>.Instance.ChangeGard = unitData;
        //菜单过渡动画判断

        if (needTween) {
            // A long-press refresh of the element already shown keeps the menu as it is. Otherwise the
            // open direction is used when the menu is hidden or shows a different element, and the
            // close direction when it is already open for the same element.
            if (!isLongpress || dataInfo == null || dataInfo.ID != element.ID) {
                PlayTween(!itemIsShow || dataInfo == null || dataInfo.ID != element.ID);
            }
        } else {
            // Without a tween, every entry jumps straight to its target position.
            foreach (CultivateChooseItem item in itemGroup.CurList) {
                item.SetItemPosition(false);
            }
        }

        

        // Updated only after the tween choice, because that choice compares against the previous
        // element.
        dataInfo = element;

        ViewSwing.Instance.canConctrol = true;
    }

    /// <summary>
    /// 菜单过滤
    /// </summary>
    /// <returns></returns>
    private List<int> RefreshListValue ( List<int> list, ElementDataInfo info ) {

        // Id 6 stays only while the relevant timer has time left: the yellow end time for
        // GoldCreator, the violet one for any other type.
        int index = 6;

        if (list.Contains(index)) {
            long second = info.type == UnitType.GoldCreator ? Singleton<UserModel>.Instance.UserInfo.yellowEndTime - TimeUtility.LastSrvTimeNow() : Singleton<UserModel>.Instance.UserInfo.violetEndTime - TimeUtility.LastSrvTimeNow();
            if (second <= 0) {
                list.Remove(index);
            }
        }

        // An upgrading level-0 element loses id 5, and an element that is not upgrading loses id
        // 2. For example, a vision element that is not upgrading turns [1,2,5] into [1,5].
        if (info != null && info.IsUpgrade && info.Level == 0) {
            index = 5;
            if (list.Contains(index)) {
                list.Remove(index);
            }
        } else if (info != null && !info.IsUpgrade && list.Contains(2)) {
            list.Remove(2);
        }

        // 只有幻像精灵才能进行更换
        if (info != null && !info.IsVision) {
            // 如果是非幻像精灵 则去掉更换
            index = 5;
            // A non-vision element also loses id 5, so the same non-upgrading list [1,2,5] ends as
            // [1].
            if (list.Contains(index)) {
                list.Remove(index);
            }
        }
        return list;
    }

    /// <summary>
    /// 升级升下来菜单
    /// </summary>
    /// <param name="einfo"></param>
    public void refreshItemName ( ElementInfo einfo ) {
        // 判断是否打开了菜单
        if (dataInfo != null && dataInfo.ID != einfo.code) {
            // Ignores updates for an element other than the one shown; with no element shown yet,
            // it still refreshes.
            return;
        }
        ElementDataInfo newInfo = Singleton<ElementModel>.Instance.GetElementInfoById(einfo.id);
        if (newInfo == null) {
            return;
        }
        // Passing true as the long-press flag keeps an open menu for the same element from
        // animating again.
        RefreshContent(newInfo, Singleton<CultivateModel>.Instance.curUnitData, true);
        grid.Reposition();
    }

    public void UpdateChildItem () {


        // Reloads the info by OnlyId so the entries see current data; needTween false snaps them
        // into place.
        if (tempEleDataInfo != null)
            tempEleDataInfo = Singleton<ElementModel>.Instance.GetElementInfoById(tempEleDataInfo.OnlyId);
        RefreshContent(tempEleDataInfo, tempUnitData, false, false);
        grid.Reposition();
    }
    #endregion
    #region --- 动画事件
    /// <summary>
    /// 播放过度动画
    /// </summary>
    /// <param name="isShow">是否为播放打开的操作</param>
    public void PlayTween ( bool isShow ) {
        // 指引中不允许点击，避免出错
        if (!Singleton<GuideModel>.Instance.CanClickUI) {
            // During a guide the animation is skipped, but the open state is still recorded.
            itemIsShow = isShow;
            return;
        }
        // Direction 1 plays the tween forward to open the menu, and -1 plays it in reverse to
        // close it.
        playTween.playDirection = (AnimationOrTween.Direction)(isShow ? 1 : -1);
        playTween.resetOnPlay = true;
        playTween.Play(true);

        itemIsShow = isShow;
        if (!isShow) {
            // Closing also removes the selection effect.
            HideSelectEffect();
        }
    }
    #endregion

    /// <summary>
    /// this 的事件
    /// </summary>
    /// <param name="obj"></param>
    public override void OnClick ( GameObject obj ) {
        base.OnClick(obj);

        // Only the close button is handled here, and it closes the menu by playing the tween in
        // reverse.
        if (obj.Equals(Button_Close)) {
            PlayTween(false);
        }
    }

    public void DoCloseUI () {
        // Goes through OnClick, so it closes the menu exactly as a tap on the close button does.
        OnClick(Button_Close);
    }

    public override void OnDisable () {
        base.OnDisable();
        HideSelectEffect();
    }

    public override void Update () {
        // Drives each entry's Update, which is how timer entries count down.
        if (itemGroup != null && itemGroup.CurList != null && itemGroup.CurList.Count > 0) {
            for (int i = 0; i < itemGroup.CurList.Count; i++) {
                itemGroup.CurList[i].Update();
            }
        }
    }

    public void setElementEffect ( Transform transform ) {
        // The effect shows only while the menu is open and a target is given; otherwise it is
        // hidden.
        if(itemIsShow && transform != null){
            ShowSelectEffect( transform,actionType );
        }else{
            HideSelectEffect();
        }
        
    }

    private void ShowSelectEffect (Transform trans,int type) {
        int effectType = 0;
        // The bounds are exclusive: 250 gives 2 and 350 gives 1, while 300 and 500 give 0.
        if (type > 300 && type < 500) {
            effectType = 1;
        } else if (type > 200 && type < 300) {
            effectType = 2;
        } else {
            effectType = 0;
        }
        EffectManager.instant.showEffet(EffectType.SelectEffect,trans,effectType,true);
    }

    private void HideSelectEffect () { 
        EffectManager.instant.HideEffect(EffectType.SelectEffect);
    }
}
