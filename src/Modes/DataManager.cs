using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The units of the current mode, mode changes and coroutine helpers.</summary>
public class DataManager : MonoBehaviour
{
    public static DataManager instant;

    public Dictionary<Units, UnitsData> currentUnitsData = new Dictionary<Units, UnitsData>();
    public Dictionary<Units, UnitsData> nextUnitsData = new Dictionary<Units, UnitsData>();
    public Dictionary<Units, UnitsData> currentRestUnitsData = new Dictionary<Units, UnitsData>();
    public int getGold;
    public HomeLocalData homeLocalData = new HomeLocalData();
    public bool isLevelUpEdit;

    void Awake()
    {
        instant = this;
    }

    /// <summary>Calls call after time seconds of game time.</summary>
    public void DelayFuncHandle(float time, Action call)
    {
        StartCoroutine(Delay(time, call));
    }

    private IEnumerator Delay(float time, Action call)
    {
        yield return new WaitForSeconds(time);
        call();
    }

    /// <summary>Runs the coroutine func(arg) on this object.</summary>
    public void DelayFuncHandle(Func<int, IEnumerator> func, int arg)
    {
        StartCoroutine(func(arg));
    }

    /// <summary>Runs the coroutine func(time, call) on this object.</summary>
    public void DelayFuncHandle(Func<float, Action, IEnumerator> func, float time, Action call)
    {
        StartCoroutine(func(time, call));
    }

    /// <summary>Downloads a head image; offline it is a blank placeholder named after its URL.</summary>
    public void DownLoadHead(string url, Action<Texture> done)
    {
        Texture2D tex = new Texture2D(2, 2);
        tex.name = url;
        done(tex);
    }

    /// <summary>The current mode's steps start again from zero, and the label shows it.</summary>
    public void ToZeroStep(UILabel label)
    {
        BaseMode mode = ModeManager.instant.currentMode;
        mode.steps.Clear();
        UIUtility.Safe_NGUI(ref label, mode.steps.Count);
    }

    void Update()
    {
        if (ModeManager.instant.currentMode != null)
            ModeManager.instant.currentMode.Tick();
    }

    /// <summary>Leaves the current mode and enters the next one with its view; the other panels close.</summary>
    public void TransformMode(TransformModeType type)
    {
        switch (type)
        {
            case TransformModeType.ToHomeMode:
                Enter(new HomeMode(), UIPanelName.NewHomeView);
                if (Singleton<UserModel>.Instance.NeedForceLayout)
                    Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewForceLayoutNotifityView);
                break;
            case TransformModeType.ToEditMode:
                Enter(new EditMode(), UIPanelName.NewEditView);
                break;
            case TransformModeType.ToCultivateEditMode:
                Enter(new EditMode { change = Singleton<CultivateModel>.Instance.curTEle }, UIPanelName.NewEditView);
                break;
            case TransformModeType.ToCheckMode:
                Enter(new CheckMode(), UIPanelName.NewAttackingView);
                break;
            case TransformModeType.ToMapEditMode:
                Enter(new MapEditMode(), UIPanelName.NewMapEdittView);
                break;
            case TransformModeType.ToWatchResulut:
                Enter(new SolutionMode(), UIPanelName.NewSolutionView);
                break;
            case TransformModeType.ToNormalAttackMode:
                Enter(new AttackMode(), UIPanelName.NewAttackingView);
                break;
            case TransformModeType.ToReplayMode:
                Enter(new ReplayMode(), UIPanelName.NewReplayView);
                break;
        }
    }

    private void Enter(BaseMode mode, string panelName)
    {
        foreach (APanelBase panel in Singleton<UIMgr>.Instance.OpenPanels.ToArray())
            panel.CloseUINow();
        ModeManager.instant.ChangeMode(mode);
        Singleton<UIMgr>.Instance.ShowUI(panelName);
    }
}
