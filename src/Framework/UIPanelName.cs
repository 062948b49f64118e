/*
 * Resolves a panel name to its class: GetPanelType swaps in the class name from Classes when one
 * is listed, then looks the name up in the assembly that holds UIPanelName. A name with no such
 * type gives null, which UIMgr.GetPanel turns into an ArgumentException. Each constant's value
 * equals its identifier, and that value is what UIMgr, its queue and the panels compare.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Panel names. A panel's prefab is UI/&lt;name&gt; and its class has the same name, except where
/// Classes says otherwise.
/// </summary>
public static class UIPanelName
{
    /// <summary>
    /// Changing a value changes both the prefab and the class looked up for it, so it must match
    /// both exactly, misspellings included.
    /// </summary>
    public const string ActiveCenterView = "ActiveCenterView";
    public const string ActiveShareView = "ActiveShareView";
    public const string ActiveEveryDayView = "ActiveEveryDayView";
    public const string ActiveSevenDayView = "ActiveSevenDayView";
    public const string CheckRemind = "CheckRemind";
    public const string CultivateChooseView = "CultivateChooseView";
    public const string CultivateChangeView = "CultivateChangeView";
    public const string CultivateSkinView = "CultivateSkinView";
    public const string DisConnectView = "DisConnectView";
    public const string FristRechargeView = "FristRechargeView";
    public const string GetRewardTwoView = "GetRewardTwoView";
    public const string HandbookView = "HandbookView";
    public const string InfoView = "InfoView";
    public const string LoginTipsView = "LoginTipsView";
    public const string LogView = "LogView";
    public const string NewAttackingView = "NewAttackingView";
    public const string NewAttackView = "NewAttackView";
    public const string NewBeAttackView = "NewBeAttackView";
    public const string NewEditView = "NewEditView";
    public const string NewForceLayoutNotifityView = "NewForceLayoutNotifityView";
    public const string NewForceRewardView = "NewForceRewardView";
    public const string NewHomeView = "NewHomeView";
    public const string NewMapEdittView = "NewMapEdittView";
    public const string NewReplayView = "NewReplayView";
    public const string NewResultView = "NewResultView";
    public const string NewSolutionView = "NewSolutionView";
    public const string NewTaskView = "NewTaskView";
    public const string NewTipView = "NewTipView";
    public const string NewUpgradeView = "NewUpgradeView";
    public const string PhoneLoginView = "PhoneLoginView";
    public const string PopupTipsView = "PopupTipsView";
    public const string ReminderView = "ReminderView";
    public const string RemindView = "RemindView";
    public const string ReportView = "ReportView";
    public const string SelectServerView = "SelectServerView";
    public const string ShopGiftsView = "ShopGiftsView";
    public const string ShopGuardView = "ShopGuardView";
    public const string ShopMiaoElfView = "ShopMiaoElfView";
    public const string ShopShieldView = "ShopShieldView";
    public const string ShopSkinView = "ShopSkinView";
    public const string ShopTreasureView = "ShopTreasureView";
    public const string TestOtherLogs = "TestOtherLogs";
    public const string UnionCenterView = "UnionCenterView";
    public const string ViewOtherLog = "ViewOtherLog";
    public const string WXLoginView = "WXLoginView";

    /// <summary>Names whose panel class is named otherwise.</summary>
    private static readonly Dictionary<string, string> Classes = new Dictionary<string, string>
    {
        { RemindView, "NewRemindView" },
        { TestOtherLogs, "LogView" },
    };

    /// <summary>
    /// Example: "RemindView" resolves to class NewRemindView, while "TestOtherLogs" and "LogView"
    /// both resolve to LogView, so they share one panel object.
    /// </summary>
    public static Type GetPanelType(string name)
    {
        string className;
        if (!Classes.TryGetValue(name, out className))
            className = name;
        // Assembly.GetType with a bare name finds only top-level types in the global namespace,
        // and returns null when nothing matches.
        return typeof(UIPanelName).Assembly.GetType(className);
    }
}
