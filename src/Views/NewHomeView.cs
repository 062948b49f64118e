/*
 * The home panel's buttons are kept in one map from GameObject to action: Init registers each
 * through AddButton, AddEventListener and RemoveEventListener bind and unbind them all plus the
 * account-update event, and OnClick looks up the clicked object and runs its action. RefreshLabel
 * redraws the goods and the map-advance button from UserModel whenever the panel refreshes or the
 * account changes. Init must run before AddEventListener, since binding walks the map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The home panel: the player's name, cups and goods, and a button for each screen (activity
/// centre, first top-up, treasure shop, friends and guild, battle logs, layout editing, attack,
/// PVE), and the map advance once the cups reach the next map; with the test UI, the other
/// player's logs and the log window too.
/// </summary>
public class NewHomeView : APanelBase
{
    private UIAnchor leftAnchor;
    private UIAnchor rightAnchor;
    private UIAnchor bottomAnchor;
    private UILabel Label_Name;
    private UILabel Label_Cup;
    private UILabel Label_Diamond;
    private UILabel Label_Gold;
    private UILabel Label_Stone;
    /// <summary>
    /// Keys are button objects, values what a click on them does; test buttons are registered even
    /// when hidden.
    /// </summary>
    private readonly Dictionary<GameObject, Action> buttons = new Dictionary<GameObject, Action>();
    private GameObject DiamondEffect;
    private GameObject Button_LevelUp;

    public static NewHomeView Instance
    {
        get { return Singleton<NewHomeView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        leftAnchor = GetComponent<UIAnchor>("Left");
        rightAnchor = GetComponent<UIAnchor>("Right");
        bottomAnchor = GetComponent<UIAnchor>("Bottom");
        Label_Name = GetComponent<UILabel>("Label_Name");
        Label_Cup = GetComponent<UILabel>("Label_Cup");
        Label_Diamond = GetComponent<UILabel>("Label_Diamond");
        Label_Gold = GetComponent<UILabel>("Label_Gold");
        Label_Stone = GetComponent<UILabel>("Label_Stone");
        DiamondEffect = Control("DiamondEffect");
        DiamondEffect.SetActive(false);
        AddButton("Button_Active", () => Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ActiveCenterView));
        AddButton("Button_FirstRecharge", () => Singleton<UIMgr>.Instance.ShowUI(UIPanelName.FristRechargeView));
        // Once the shop panel is shown, other shop views are closed and the treasure content
        // reloaded.
        AddButton("Button_Shop", () => Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopTreasureView, panel =>
        {
            ShopTreasureView.Instance.closeOtherShopView();
            ShopTreasureView.Instance.RefreshContent(true);
        }));
        AddButton("Button_Union", () => Singleton<UIMgr>.Instance.ShowUI(UIPanelName.UnionCenterView));
        AddButton("Button_Log", () => Singleton<UIMgr>.Instance.ShowUI(UIPanelName.LogView));
        AddButton("Button_Edit", () => DataManager.instant.TransformMode(TransformModeType.ToEditMode));
        AddButton("Button_Attack", BattleInterface.NormalSearchOpponet);
        Button_LevelUp = AddButton("Button_LevelUp", LevelUp);
        // PVE asks for the level after the player's current one; the mode switch waits for the
        // reply.
        AddButton("Button_PVE", () => Singleton<NetMsgControl>.Instance.RequestPVEBegin(PVEModel.Instance.Type, PVEModel.Instance.Info.level + 1, () => DataManager.instant.TransformMode(TransformModeType.ToNormalAttackMode)));
        GameObject otherLog = AddButton("Button_OtherLog", () => Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ViewOtherLog));
        GameObject logWindow = AddButton("Button_LogWindow", () => ExceptionWindow.instance.ShowOrHideExceptionWindow());
        // The test buttons show only when the build enables the test UI.
        otherLog.SetActive(MonoSingleton<BuildMgr>.Instance.IsShowTestUI);
        logWindow.SetActive(MonoSingleton<BuildMgr>.Instance.IsShowTestUI);
    }

    private GameObject AddButton(string name, Action open)
    {
        GameObject go = Control(name);
        // Adding the same name again replaces its action rather than adding a second entry.
        buttons[go] = open;
        return go;
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        foreach (GameObject go in buttons.Keys)
            UIUtility.BindClickEvent(go, OnClick);
        EventDispatcher.Instance.AddEventListener(GameEvent.Game_Account_Update, OnHandle);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        foreach (GameObject go in buttons.Keys)
            UIUtility.RemoveClickEvent(go);
        EventDispatcher.Instance.RemoveEventListener(GameEvent.Game_Account_Update, OnHandle);
    }

    public override void Refresh()
    {
        base.Refresh();
        RefreshAnchor();
        RefreshLabel();
    }

    public override void OnHandle(BaseEvent evt)
    {
        base.OnHandle(evt);
        RefreshLabel();
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UserModel user = Singleton<UserModel>.Instance;
        UIUtility.Safe_NGUI(ref Label_Name, user.Name);
        UIUtility.Safe_NGUI(ref Label_Cup, user.Cup);
        UIUtility.Safe_NGUI(ref Label_Diamond, user.GetAccountTypeNum(AccountType.Diamond));
        // The gold shown is the sum of grow gold and system gold.
        UIUtility.Safe_NGUI(ref Label_Gold, user.GetAccountTypeNum(AccountType.GrowGold) + user.GetAccountTypeNum(AccountType.SystemGold));
        UIUtility.Safe_NGUI(ref Label_Stone, user.GetAccountTypeNum(AccountType.Stone));
        // The highest level whose cups (setting 20) the player has, as the result view tells it.
        List<TSelfNumberSetting> levels = Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(20);
        // FindLast assumes the levels come in rising cup order. Example: consumes 0, 500, 1000
        // with counts 1, 2, 3 and 700 cups pick count 2; the button shows if MapLevel is below 2.
        TSelfNumberSetting reached = levels.FindLast(l => user.Cup >= int.Parse(l.consume));
        Button_LevelUp.SetActive(reached != null && reached.count > user.MapLevel);
    }

    /// <summary>The map advance: the layout of the next map, in the level-up mode of the map editor.</summary>
    private void LevelUp()
    {
        TMap[] maps = Singleton<TMapManager>.Instance.GetAllItem();
        // If the current map is not found, i is -1 and the first map is chosen; from the last map
        // it wraps to the first.
        int i = Array.FindIndex(maps, m => m.ID == Singleton<UserModel>.Instance.MapId);
        NetMsgControl.newMapid = maps[(i + 1) % maps.Length].ID;
        Singleton<MapModel>.Instance.InitNewMap(NetMsgControl.newMapid);
        // Edit submode, level-up flag and new map are all set before switching to the map editor.
        NewMapEdittView.subMode = NewMapEditMode.LevelUp;
        DataManager.instant.isLevelUpEdit = true;
        DataManager.instant.TransformMode(TransformModeType.ToMapEditMode);
    }

    /// <summary>Shifts the side panels off a notch, and the bottom bar up on the devices listed for it.</summary>
    public void RefreshAnchor()
    {
        if (!IsOpen || leftAnchor == null || rightAnchor == null || bottomAnchor == null)
            return;
        AnchorMgr anchor = Singleton<AnchorMgr>.Instance;
        // Side panels move 75 pixels inward on a notched side and go back to 0 otherwise.
        if (anchor.NeedSetAnchor)
        {
            leftAnchor.pixelOffset.Set(anchor.IsScapeLeft ? 75 : 0, 0);
            rightAnchor.pixelOffset.Set(anchor.IsScapeRight ? -75 : 0, 0);
            leftAnchor.enabled = true;
            rightAnchor.enabled = true;
        }
        // Independently, the bottom bar is raised 40 pixels where AnchorMgr asks for it.
        if (anchor.DownAnchor)
        {
            bottomAnchor.pixelOffset.Set(0, 40);
            bottomAnchor.enabled = true;
        }
    }

    public const float DiamondEffectTime = 1.5f;

    /// <summary>Plays the diamonds-arrived effect over the home view, and the goods labels show the new diamonds.</summary>
    public void ShowDiamondEffect()
    {
        DiamondEffect.SetActive(true);
        RefreshLabel();
        // The effect is hidden DiamondEffectTime seconds later; a second call within that time is
        // cut short by the first call's timer.
        DataManager.instant.DelayFuncHandle(DiamondEffectTime, () => DiamondEffect.SetActive(false));
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        Action open;
        // Clicks on unregistered objects, or while CanClick refuses, do nothing beyond the base
        // handler.
        if (CanClick() && buttons.TryGetValue(obj, out open))
            open();
    }
}
