/*
 * Keeps openPanels in the order panels opened, newest last, through OnPanelOpen and OnPanelClose,
 * and finds panels by name through UIPanelName and each panel class's shared singleton. Update
 * needs calling every frame: it ticks open panels, counts the toast down and drives the queue. The
 * queue shows one panel at a time, taking the next only when the last one it showed has closed and
 * the home view is the only visible panel. The Show helpers open a panel first and then fill it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes panels by name under the UI root, ticks the open ones, opens queued panels one
/// after another once the home view is up, and shows toasts.
/// </summary>
public class UIMgr : Singleton<UIMgr>
{
    public const float ToastTime = 2f;

    private GameObject uiRoot;
    private readonly List<APanelBase> openPanels = new List<APanelBase>();
    private readonly Queue<string> queuePanels = new Queue<string>();
    private string queueShowing;
    private UILabel toast;
    private float toastLeft;

    public GameObject UIRoot
    {
        get
        {
            // Built on first use with a child camera, which also becomes UICamera.currentCamera.
            if (uiRoot == null)
            {
                uiRoot = new GameObject("UI Root");
                uiRoot.AddComponent<UIRoot>();
                GameObject cam = new GameObject("Camera");
                cam.transform.SetParent(uiRoot.transform, false);
                UICamera.currentCamera = cam.AddComponent<Camera>();
                cam.AddComponent<UICamera>();
            }
            return uiRoot;
        }
    }

    public List<APanelBase> OpenPanels
    {
        get { return openPanels; }
    }

    public bool IsOnlyHomeView
    {
        get
        {
            // The guard menu closes by playing its tween back: so hidden, it no longer counts.
            List<APanelBase> shown = openPanels.FindAll(p => p != CultivateChooseView.Instance || CultivateChooseView.Instance.ItemIsShow);
            return shown.Count == 1 && shown[0].UIName == UIPanelName.NewHomeView;
        }
    }

    public APanelBase GetPanel(string panelName)
    {
        Type type = UIPanelName.GetPanelType(panelName);
        // An unknown name fails here with its name, not later as a null reference.
        if (type == null)
            throw new ArgumentException("No panel named " + panelName);
        Type singleton = typeof(Singleton<>).MakeGenericType(type);
        // The panel class is closed into Singleton<> and its static Instance read, so every name
        // maps to one shared panel object.
        return (APanelBase)singleton.GetProperty("Instance").GetValue(null);
    }

    public void ShowUI(string panelName, Action<APanelBase> onShow = null, Action<APanelBase> lastViewCall = null, bool isPlayTween = true, bool x = false)
    {
        // Read before the new panel opens, so lastViewCall gets the panel that was on top, not the
        // one just shown.
        APanelBase last = openPanels.Count > 0 ? openPanels[openPanels.Count - 1] : null;
        APanelBase panel = GetPanel(panelName);
        panel.ShowUI(panelName, isPlayTween);
        if (onShow != null)
            onShow(panel);
        if (lastViewCall != null && last != null)
            lastViewCall(last);
    }

    public void CloseUI(string panelName)
    {
        // Loops over a copy so closing panels may leave openPanels during the loop; every open
        // panel with the name is closed.
        foreach (APanelBase panel in openPanels.ToArray())
            if (panel.UIName == panelName)
                panel.CloseUI();
    }

    internal void OnPanelOpen(APanelBase panel)
    {
        // Removing first moves a reopened panel to the end instead of listing it twice.
        openPanels.Remove(panel);
        openPanels.Add(panel);
    }

    internal void OnPanelClose(APanelBase panel)
    {
        openPanels.Remove(panel);
    }

    public void ShowRewardPanel(RewardFrom from, List<ShowItemInfo> list, float z, Action closeCall = null)
    {
        ShowUI(UIPanelName.GetRewardTwoView);
        GetRewardTwoView.Instance.RefreshContent(from, list, z, closeCall);
    }

    public void ShowRewardPanel(RewardFrom from, List<RewardData> list, float z, Action closeCall = null)
    {
        ShowUI(UIPanelName.GetRewardTwoView);
        GetRewardTwoView.Instance.RefreshContent(from, list, z, closeCall);
    }

    public void ShowPopupTips(string title, List<PopupType> list, object x, Action<PopupType> callBack)
    {
        ShowUI(UIPanelName.PopupTipsView);
        PopupTipsView.Instance.RefreshContent(title, list, callBack);
    }

    public void ShowReminderView(string title, string content, ReminderView.ButtonLayoutMode mode, Action okCall)
    {
        ShowUI(UIPanelName.ReminderView);
        ReminderView.Instance.RefreshContent(title, content, mode, okCall);
    }

    /// <summary>Queues a panel to open once the home view is the only one open.</summary>
    public void AddQueuePanel(string panelName)
    {
        // A name already waiting is not queued twice; once dequeued it may be queued again.
        if (!queuePanels.Contains(panelName))
            queuePanels.Enqueue(panelName);
    }

    public void ShowToast(string msg)
    {
        if (toast == null)
        {
            GameObject go = new GameObject("Toast");
            go.transform.SetParent(UIRoot.transform, false);
            toast = go.AddComponent<UILabel>();
        }
        toast.text = msg;
        toast.gameObject.SetActive(true);
        // A new message replaces the current one and restarts the full two seconds.
        toastLeft = ToastTime;
    }

    /// <summary>Ticks the open panels, the toast and the panel queue.</summary>
    public void Update()
    {
        // Unscaled time keeps panels and the toast running while Time.timeScale is 0.
        float delta = Time.unscaledDeltaTime;
        foreach (APanelBase panel in openPanels.ToArray())
            panel.Tick(delta);
        if (toast != null && toast.gameObject.activeSelf)
        {
            toastLeft -= delta;
            if (toastLeft <= 0)
                toast.gameObject.SetActive(false);
        }
        // While the panel last taken from the queue stays open, nothing else is dequeued.
        if (queueShowing != null && GetPanel(queueShowing).IsOpen)
            return;
        queueShowing = null;
        if (queuePanels.Count > 0 && IsOnlyHomeView)
        {
            queueShowing = queuePanels.Dequeue();
            ShowUI(queueShowing);
        }
    }
}
