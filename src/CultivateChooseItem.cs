/*
 * One entry of the cultivate pop-up menu, such as handbook, level up, cancel, skin, change or a
 * creator's spirit timer. Refresh takes the menu type and, only the first time, prefixes the
 * object's name with "choose". getPara then reads the context hashtable built by
 * CultivateChooseView and starts a tween whose speed depends on the number in that name. It then
 * fills either the icon and label or the timer sprite. Update counts the timer down and hides the
 * entry when it expires. OnClick sends the tap, by menu type, to the matching panel or request.
 */
using System;
using System.Collections;
using Studio.Character;
using UnityEngine;

/// <summary>
/// 修整页面:父元素 item
/// </summary>
public class CultivateChooseItem : AItemBase {

    #region --- 属性
    private UILabel Label_Name;
    private UISprite Sprite_Icon;
    private GameObject Obj_choosedi;
    private GameObject Obj_chooseTime;
    private UILabel label_time;
    private UILabel label_timeTitle;

    /// <summary>
    /// 猫时间专用
    /// </summary>
    private UISprite Sprite_cat, choose_timedi;

    private CultivateType cType;
    public ElementDataInfo info;
    private UnitsData unitsData;

    private TweenPosition tweenPos;
    private TweenAlpha tweenAlp;

    private int count;  // 总数
    private bool isPlayAnimi;

    private UnitType unitType;

    /// <summary>
    /// The object's name before the "choose" prefix; an empty value means the prefix has not been
    /// added yet.
    /// </summary>
    private string name = string.Empty;

    private int toPos;

    #endregion

    #region --- 初始化

    public CultivateChooseItem () {
    }

    public override void setObj ( GameObject obj ) {
        base.setObj(obj);
        Label_Name = UIUtility.GetComponent<UILabel>(Trans, "choose_name");
        Sprite_Icon = UIUtility.GetComponent<UISprite>(Trans, "Sprite_Icon");
        label_time = UIUtility.GetComponent<UILabel>(Trans, "label_time");
        Sprite_cat = UIUtility.GetComponent<UISprite>(Trans, "Sprite_cat");
        choose_timedi = UIUtility.GetComponent<UISprite>(Trans, "choose_timedi");
        Obj_choosedi = UIUtility.Control("choose_di", m_gameobj);
        Obj_chooseTime = UIUtility.Control("choose_time", m_gameobj);
        label_timeTitle = UIUtility.GetComponent<UILabel>(Trans, "choose_des");

        tweenPos = Trans.GetComponent<TweenPosition>();
        tweenAlp = Trans.GetComponent<TweenAlpha>();

        // Target y of the open tween: 55 when the down anchor is active, otherwise 0.
        if (Singleton<AnchorMgr>.Instance.DownAnchor) {
            toPos = 55;
        } else {
            toPos = 0;
        }
    }

    public override void AddEventListener () {
        base.AddEventListener();
        UIUtility.BindClickEvent(m_gameobj, OnClick);
    }

    public override void RemoveEventListener () {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(m_gameobj);
    }

    public override void Refresh<T> ( T data ) {
        base.Refresh(data);
        setItemName();

        // The data is a CultivateType boxed into T, so it is unboxed through object.
        cType = (CultivateType)(object)data;
        m_gameobj.SetActive(true);
    }

    public override void getPara ( object args ) {
        base.getPara(args);
        // A null args keeps the values from the previous call; the keys match those set in
        // CultivateChooseView.RefreshContent.
        if (args != null) {
            Hashtable ht = args as Hashtable;
            info = ht["ElementDataInfo"] as ElementDataInfo;
            unitsData = ht["UnitsData"] as UnitsData;
            unitType = (UnitType)ht["Type"];
            count = (int)ht["count"];
            isPlayAnimi = (bool)ht["animi"];
        }

        // Relies on cType from Refresh, because the alpha target depends on it.
        SetItemPosition(isPlayAnimi);

        if (cType == CultivateType.catTime) {
            setCatTime();
        } else {
            setItemValue(info);
        }

        // The normal background and the timer panel are exclusive: exactly one of them is active.
        Obj_choosedi.SetActive(cType != CultivateType.catTime);
        Obj_chooseTime.SetActive(cType == CultivateType.catTime);
    }
    #endregion

    /// <summary>
    /// 设置Item位置
    /// </summary>
    public void SetItemPosition (bool isPlayTween) {
        // The object name must be "choose" followed by an integer, as set by setItemName. Pos 0
        // gives 0.5 s and pos 2 gives 0.5 × 0.85² ≈ 0.36 s, so later entries animate faster.
        int pos = int.Parse(Trans.name.Replace("choose", string.Empty));
        tweenPos.duration = 0.5f * Mathf.Pow(0.85f, pos);
        tweenAlp.duration = 0.5f * Mathf.Pow(0.85f, pos);

        // Only y is animated; x and z keep the current position, and the start y keeps whatever
        // from.y already held.
        tweenPos.from = new Vector3(Trans.localPosition.x, tweenPos.from.y, Trans.localPosition.z);
        tweenPos.to = new Vector3(Trans.localPosition.x, toPos, Trans.localPosition.z);

        tweenAlp.from = 0;
        // Timer entries fade in only to half opacity.
        tweenAlp.to = cType == CultivateType.catTime ? 0.5f : 1;

        tweenPos.PlayForward();
        tweenAlp.PlayForward();

        // Without animation, the entry is also placed at the target y at once.
        if (!isPlayTween) {
            Trans.localPosition = new Vector3(Trans.localPosition.x, tweenPos.to.y, Trans.localPosition.z);
        }
    }

    private void setCatTime () {
        if (info == null) {
            return;
        }

        // Only GoldCreator and StoneCreator set the sprite; other types keep the current one.
        if (info.type == UnitType.GoldCreator) {
            UIUtility.Safe_NGUI(ref Sprite_cat, "common_littleYellowSpirit_icon");
        } else if (info.type == UnitType.StoneCreator) {
            UIUtility.Safe_NGUI(ref Sprite_cat, "common_littlePurpleSpirit_icon");
        }
    }

    public override void Update () {
        base.Update();

        if (info == null) {
            return;
        }

        if (label_time != null && label_time.gameObject.activeSelf && cType == CultivateType.catTime) {
            // The seconds left are the yellow end time for GoldCreator, or the violet one for any
            // other type, minus the server time. For example, an end time 3600 s ahead shows one
            // hour.
            int secs = (info.type == UnitType.GoldCreator ? (int)(Singleton<UserModel>.Instance.UserInfo.yellowEndTime - TimeUtility.LastSrvTimeNow()) : (int)(Singleton<UserModel>.Instance.UserInfo.violetEndTime - TimeUtility.LastSrvTimeNow()));
            string strTime = TimeUtility.TimeToDHMS(secs, false);
            UIUtility.Safe_NGUI(ref label_time, strTime);
            label_timeTitle.text = StrUtil.GetText("剩余时间");

            // Once the time reaches zero, the whole entry is hidden.
            if (secs <= 0) {
                m_gameobj.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 修整菜单选中目标
    /// </summary>
    /// <param name="info"></param>
    public void setItemValue ( ElementDataInfo info ) {
        string itemName = string.Empty;
        string spritName = string.Empty;
        // A level-up entry for an element that is already upgrading becomes the speed-up action
        // with its own icon; every other case uses the name and icon defined for the type.
        if (info != null && cType == CultivateType.LevelUp) {
            itemName = info.IsUpgrade ? StrUtil.GetText("加速") : Singleton<CultivateModel>.Instance.getNameByType(cType);
            spritName = info.IsUpgrade ? "common_speed_icon" : Singleton<CultivateModel>.Instance.getIconNameByType(cType);
        }
        else {
            itemName = Singleton<CultivateModel>.Instance.getNameByType(cType);
            spritName = Singleton<CultivateModel>.Instance.getIconNameByType(cType);
        }
        UIUtility.Safe_NGUI(ref Label_Name, itemName);
        UIUtility.Safe_NGUI(ref Sprite_Icon, spritName);
        UIUtility.Snap_Sprite(Sprite_Icon, 1, false);
    }

    public override void RefreshLabel () {
        base.RefreshLabel();
        setItemValue(info);
    }

    #region --- 按钮事件
    public override void OnClick ( GameObject obj ) {
        base.OnClick(obj);

        // 指引中不允许点击，避免出错
        if (!Singleton<GuideModel>.Instance.CanClickUI)
            return;

        // Warehouse and catTime entries do nothing when tapped.
        switch (cType) {
            case CultivateType.HandBook:
                OpenHandBook(info, unitsData);
                break;
            case CultivateType.LevelUp:
                ShowUpgradeView(info);
                break;
            case CultivateType.Cancel:
                CancelLevelUp();
                break;
            case CultivateType.Skin:// 样子 -- 更换皮肤
                ShowSkinView(info);
                break;
            case CultivateType.Warehouse:
                break;
            case CultivateType.Change: // 更换守卫
                // Change is offered only for vision elements; any other element gets an alert.
                if (info.IsVision) {
                    showChangeView(info);
                } else {
                    DebugManager.AlertMsg("只有幻像精灵才能进行守卫更换", true);
                }
                break;
            case CultivateType.catTime:
                break;
        }
    }

    /// <summary>
    /// 修整页面: 打开图鉴面板
    /// </summary>
    public void OpenHandBook ( ElementDataInfo info, UnitsData unitsData ) {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.HandbookView);
        // With element info, the handbook uses it directly; otherwise the element and skin are
        // derived from the unit data.
        if (info != null) {
            HandbookView.Instance.RefreshPanel(info, unitsData.type);
        } else {
            TElement tempTElement = Singleton<TSelfElementMgr>.Instance.GetGuardByActionType(unitsData.type, false);
            TSkin tempSkin = null;
            // A positive useSkin selects that skin. Otherwise, elementType 0 uses
            // getJiGuanDefaultSkin and other types use the ordinary default skin.
            if (unitsData.useSkin > 0) {
                tempSkin = Singleton<TSkinManager>.Instance.GetItem(unitsData.useSkin);
            } else {
                tempSkin = tempTElement.elementType == 0 ? Singleton<TSelfSkinMgr>.Instance.getJiGuanDefaultSkin(unitsData.type) : Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(unitsData.type);
            }
            HandbookView.Instance.RefreshPanel(tempTElement, tempSkin, 1);
        }

        HandbookView.Instance.OpenFromUI(false);
    }

    /// <summary>
    /// 显示升级界面
    /// </summary>
    /// <param name="info"></param>
    private void ShowUpgradeView ( ElementDataInfo info ) {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewUpgradeView, (lastView) => { }, null);
        NewUpgradeView.Instance.Refresh(info);
    }

    /// <summary>
    /// 更换皮肤
    /// </summary>
    /// <param name="info"></param>
    private void ShowSkinView ( ElementDataInfo info ) {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.CultivateSkinView, (lastView) => { });
        CultivateSkinView.Instance.RefreshContent(info);
        CultivateSkinView.Instance.OnResetPositon();
    }
    /// <summary>
    /// 显示守卫更换面板
    /// </summary>
    /// <param name="info"></param>
    private void showChangeView ( ElementDataInfo info ) {

        // An element below level 1 is refused with an alert before the panel opens.
        if (info.Level < 1) {
            DebugManager.AlertMsg("建造中的守卫无法更换", true);
            return;
        }

        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.CultivateChangeView, (lastView) => { });
        // unitsData is the value stored by the last getPara call.
        CultivateChangeView.Instance.RefreshContent(info, unitsData);
    }

    /// <summary>
    /// 取消升级
    /// </summary>
    private void CancelLevelUp () {
        // OnCanCleUpgrade runs only when the player confirms in this dialog.
        NewTipView.Instance.ShowTip(TipType.OkAndCancle, StrUtil.GetText("取消升级"), StrUtil.GetText("确定取消升级{0}吗？ 取消后只会返还50%的费用", info.Name), OnCanCleUpgrade, null, StrUtil.GetText("确定"), StrUtil.GetText("取消"));
    }

    private void OnCanCleUpgrade () {
        // If this element is already in the upgrade list, no request is sent.
        if (Singleton<ElementModel>.Instance.IsInUpgradeList(info.OnlyId)) {
            return;
        }
        // Passes 1 for a level-0 element and 2 otherwise. The first callback closes the menu and
        // tells the map entity; the second removes the element from the upgrade list.
        Singleton<NetMsgControl>.Instance.RequestAccelerateUpgradeElement(info.OnlyId, info.Level == 0 ? 1 : 2, 3, () => {
            CloseUI();

            Entity ety = HomeMode.instant.GetEntity(info.OnlyId);
            if (ety != null) {
                ety.OnCancleUpgrade();
            }
        }, () => {
            Singleton<ElementModel>.Instance.RemoveUpgradeList(info.OnlyId);
        });
    }
    #endregion
    public void setItemName () {
        // Runs only once per object: the original name is kept and the object is renamed, so later
        // calls leave the name alone.
        if (string.IsNullOrEmpty(name)) {
            name = m_gameobj.name;
            m_gameobj.name = "choose" + name;
        }
    }
}
