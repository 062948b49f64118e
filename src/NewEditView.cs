/*
 * Drives the layout-editing panel. ShowUI picks the slot to edit in this order: a pending solution
 * slot, then a slot saved before check mode, then the user's enabled layout. It highlights that
 * slot's map bar, loads it through RefreshData, and sets button visibility from the slot's stored
 * solution and NeedForceLayout. OnClick handles save, one-key layout, enable, change map, watch
 * solution and the three map bars, mostly by calling MapModel or NetMsgControl and then switching
 * mode through DataManager. The static CheckBack, solutionID and laskClickPos carry the chosen
 * slot across those mode switches, while RefreshStepDamage compares the count of certain units
 * with a per-level limit.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using com.nucleus.jw.protocol;

/// <summary>
/// RefreshData only tests for Edit; any other value makes it rebuild the current mode's entities
/// and show danger points, and map bar clicks always set Edit.
/// </summary>
public enum ReturnType
{
    Edit,
    CheckResult,
    MapOrLevUp
}

/// <summary>
/// 编辑主界面
/// </summary>
public class NewEditView : APanelBase
{
    /// <summary>
    /// Slot saved before switching to check mode, so the next ShowUI edits that slot again; -1
    /// means none, and ShowUI then uses the user's enabled layout. Cleared by Return and after a
    /// successful enable.
    /// </summary>
    public static int CheckBack = -1;
    /// <summary>
    /// Slot to reopen after watching a solution, set by the watch button; ShowUI consumes it, loads
    /// that slot and resets it to -1.
    /// </summary>
    public static int solutionID = -1;

    /// <summary>
    /// 1-based slot (1 to 3 from the map bars) that save, one-key layout, enable and watch act on;
    /// RefreshData also overwrites it.
    /// </summary>
    public static int laskClickPos = 1;

    private UILabel TitleLabel;
    private GameObject ReturnBtn;
    private GameObject SaveBtn;
    private GameObject RandomBuildBtn;
    private GameObject left;
    private GameObject right;
    public GameObject ActivateMapBtn;
    private UILabel label_return;
    private UILabel label_save;
    private UILabel label_use;
    private UILabel label_watch;
    private UILabel label_recom;
    private UILabel label_change;
    private UILabel label_Step;
    private UILabel stepDamage;
    private UILabel LimitLabel;

    private GameObject Maps;
    private GameObject changeMapBtn;
    public GameObject watchResultBtn;
    public UILabel catStep;

    private UIAnchor leftAnchor;
    private UIAnchor rightAnchor;

    private GameObject map0;
    private GameObject map1;
    private GameObject map2;

    public NewEditView()
    {

    }
    public static NewEditView Instance
    {
        get { return Singleton<NewEditView>.Instance; }
    }
    /// <summary>
    /// True once the counted unit total reaches the per-level limit; only RefreshStepDamage sets
    /// it.
    /// </summary>
    public bool Limit
    {
        get;
        private set;
    }

    public ReturnType returnT;
    public static bool isForceMode = false;

    /// <summary>
    /// Caches controls by name; the button label lookups need the buttons found first, and every
    /// later method relies on these fields being set.
    /// </summary>
    public override void Init()
    {
        base.Init();
        ReturnBtn = Control("ReturnBtn");
        SaveBtn = Control("SaveBtn");
        RandomBuildBtn = Control("RandomBuildBtn");

        ActivateMapBtn = Control("ActivateMapBtn");
        changeMapBtn = Control("ChangeMapBtn");
        watchResultBtn = Control("WatchResultBtn");

        TitleLabel = UIUtility.GetComponent<UILabel>(Trans, "TitleLabel");
        Maps = UIUtility.Control("Maps", m_gameobj);
        catStep = UIUtility.GetComponent<UILabel>(Trans, "StepLabel");
        stepDamage = GetComponent<UILabel>("Label_DamagePerStep");
        LimitLabel = GetComponent<UILabel>("LimitLabel");

        left = UIUtility.Control("Left", m_gameobj);
        right = UIUtility.Control("Right", m_gameobj);

        label_return = UIUtility.GetComponent<UILabel>(ReturnBtn.transform, "Label");
        label_save = UIUtility.GetComponent<UILabel>(SaveBtn.transform, "Label");
        label_use = UIUtility.GetComponent<UILabel>(ActivateMapBtn.transform, "Label");
        label_watch = UIUtility.GetComponent<UILabel>(watchResultBtn.transform, "Label");
        label_recom = UIUtility.GetComponent<UILabel>(RandomBuildBtn.transform, "Label");
        label_change = UIUtility.GetComponent<UILabel>(changeMapBtn.transform, "Label");
        label_Step = UIUtility.GetComponent<UILabel>(catStep.transform, "label_Step");

        leftAnchor = UIUtility.GetComponent<UIAnchor>(Trans, "Left");
        rightAnchor = UIUtility.GetComponent<UIAnchor>(Trans, "Right");
    }

    /// <summary>
    /// Offsets the side anchors 75 pixels inward on the sides AnchorMgr reports, so left true and
    /// right false gives +75 and 0; nothing happens if the panel is closed, an anchor is missing or
    /// AnchorMgr needs no anchoring.
    /// </summary>
    public void RefreshAnchor()
    {
        if (!IsOpen)
        {
            return;
        }
        if (leftAnchor == null || rightAnchor == null)
        {
            return;
        }
        if (!Singleton<AnchorMgr>.Instance.NeedSetAnchor)
        {
            return;
        }

        int p_left = Singleton<AnchorMgr>.Instance.IsScapeLeft ? 75 : 0;
        int p_right = Singleton<AnchorMgr>.Instance.IsScapeRight ? -75 : 0;

        leftAnchor.pixelOffset.Set(p_left, 0);
        rightAnchor.pixelOffset.Set(p_right, 0);
        leftAnchor.enabled = true;
        rightAnchor.enabled = true;
    }

    /// <summary>
    /// Every action button routes to the same OnClick, which tells them apart by reference; the map
    /// bars are bound separately in ShowUI.
    /// </summary>
    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(ReturnBtn, OnClick);
        UIUtility.BindClickEvent(SaveBtn, OnClick);
        UIUtility.BindClickEvent(RandomBuildBtn, OnClick);
        UIUtility.BindClickEvent(ActivateMapBtn, OnClick);
        UIUtility.BindClickEvent(changeMapBtn, OnClick);
        UIUtility.BindClickEvent(watchResultBtn, OnClick);
    }
    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(ReturnBtn);
        UIUtility.RemoveClickEvent(SaveBtn);
        UIUtility.RemoveClickEvent(RandomBuildBtn);
        UIUtility.RemoveClickEvent(ActivateMapBtn);
        UIUtility.RemoveClickEvent(changeMapBtn);
        UIUtility.RemoveClickEvent(watchResultBtn);
    }
    public override void Refresh()
    {
        base.Refresh();
        RefreshAnchor();
        RefreshStepDamage();
    }

    public override void ShowUI(string uiName, bool isPlayTween = true)
    {
        base.ShowUI(uiName, isPlayTween);
        Notification.Push(NotificationType.Sounds, 1, "scene music01");
        EditMode.instant.canControl = true;
        Maps.SetActive(false);
        ActivateMapBtn.SetActive(false);
        IsFirstOrder = true;
        // A slot saved before check mode takes priority over the account's enabled layout.
        if (CheckBack != -1)
            Singleton<MapModel>.Instance.EditEnableLayout = CheckBack;
        else
            Singleton<MapModel>.Instance.EditEnableLayout = Singleton<UserModel>.Instance.CurEnableLayout;

        m_gameobj.SetActive(true);
        TitleLabel.text = !Singleton<UserModel>.Instance.NeedForceLayout ? StrUtil.GetText("布局模式") : StrUtil.GetText("强制布局模式");
        Maps.SetActive(!Singleton<UserModel>.Instance.NeedForceLayout);
        changeMapBtn.SetActive(!Singleton<UserModel>.Instance.NeedForceLayout);

        // Step info is loaded here only when no drag has happened since the last slot selection,
        // and a pending solution slot wins over the edit slot.
        if (!EditMode.alreadyDrag)
        {
            HasStep(NewEditView.solutionID != -1 ? NewEditView.solutionID : Singleton<MapModel>.Instance.EditEnableLayout);
        }

        // Child 0 becomes map0, child 1 map1 and any later child map2; each bar's first tween is
        // played backwards to reset it, and its MapBar{i} click is bound.
        for (int i = 0; i < Maps.transform.childCount; i++)
        {
            if (i == 0)
                map0 = Maps.transform.GetChild(i).gameObject;
            else if (i == 1)
                map1 = Maps.transform.GetChild(i).gameObject;
            else
                map2 = Maps.transform.GetChild(i).gameObject;
            Maps.transform.GetChild(i).GetComponents<UIPlayTween>()[0].Play(false);
            UIUtility.BindClickEvent(Trans, "MapBar" + i, OnClick);
        }
        left.SetActive(!Singleton<GuideModel>.Instance.showGuide);
        right.SetActive(!Singleton<GuideModel>.Instance.showGuide);

        if (NewEditView.solutionID != -1) {
            RefreshData(NewEditView.solutionID);
            // Slots are 1-based and children 0-based, so slot 2 plays child 1's tween forward to
            // mark it selected.
            Maps.transform.GetChild(NewEditView.solutionID-1).
                GetComponents<UIPlayTween>()[0].
                Play(true);

            NewEditView.solutionID = -1;
        } else {
            RefreshData(Singleton<MapModel>.Instance.EditEnableLayout);
            Maps.transform.GetChild(Singleton<MapModel>.Instance.EditEnableLayout - 1).
                GetComponents<UIPlayTween>()[0].
                Play(true);
        }

        RefreshLabel();
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
        {
            return;
        }
        // Return goes to home mode and drops the pending slot and drag flag, so the next entry
        // starts from the enabled layout.
        if (obj.Equals(ReturnBtn))
        {
            DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
            CheckMode.IsChange = false;
            CheckBack = -1;
            EditMode.alreadyDrag = false;
        }
        else if (obj.Equals(SaveBtn))
        {
            // Saves the slot being edited and remembers it in CheckBack, so coming back from check
            // mode reopens it.
            Singleton<MapModel>.Instance.SaveLayout(Singleton<MapModel>.Instance.EditEnableLayout);
            laskClickPos = Singleton<MapModel>.Instance.EditEnableLayout;
            CheckBack = laskClickPos;
            DataManager.instant.TransformMode(TransformModeType.ToCheckMode);
        }
        
        else if (obj.Equals(RandomBuildBtn))
        {

            // Editing input is blocked while the confirm dialog is up; closing it, or the
            // request's failure callback, gives control back. On success the generated layout for
            // laskClickPos becomes the enabled one and the view returns home.
            EditMode.instant.canControl = false;
            NewTipView.Instance.CloseBtnEvent(() =>
           {
               EditMode.instant.canControl = true;
           });

            NewTipView.Instance.ShowTip(TipType.OkAndCancle, StrUtil.GetText("推荐布局"),
                StrUtil.GetText("使用一键布局你将随机获得一个布局") + "\n" + StrUtil.GetText("是否替换当前布局?"), () =>
                {
                    Singleton<NetMsgControl>.Instance.RequestOnekeyLayout(laskClickPos, () =>
                    {
                        Singleton<UserModel>.Instance.OnRetEnableLayout(laskClickPos);
                        Singleton<MapModel>.Instance.EditEnableLayout = laskClickPos;
                   DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
                }, () =>
               {
                   EditMode.instant.canControl = true;

               }, true);
                });
        }
        else if (obj.Equals(ActivateMapBtn))
        {
            // Enabling takes effect only after the server replies; then the pending CheckBack slot
            // is dropped and the slot becomes the user's enabled layout.
            Singleton<NetMsgControl>.Instance.RequestEnableLayout(laskClickPos, () =>
            {
                CheckBack = -1;
                Singleton<UserModel>.Instance.OnRetEnableLayout(laskClickPos);
                DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
            });
        }
        else if (obj.Equals(changeMapBtn))
        {
            EditMode.instant.canControl = false;
            NewTipView.Instance.CloseBtnEvent(() =>
            {
                EditMode.instant.canControl = true;
            });
            // The dialog gets the diamond cost read from common constant 14; confirming asks the
            // server to change the map and, once it answers, opens map edit mode on its Map
            // sub-mode.
            NewTipView.Instance.ShowTip(TipType.LackRes, StrUtil.GetText("更换地图"), StrUtil.GetText("确认更换地图吗？您将可以使用下一张地图。") + "\n" + StrUtil.GetText("重新布局并保存后，才会扣除钻石。"), () =>
            {
                Singleton<NetMsgControl>.Instance.RequestChangeMap(() =>
                {
                    NewMapEdittView.subMode = NewMapEditMode.Map;
                    DataManager.instant.TransformMode(TransformModeType.ToMapEditMode);
                });
            }, () =>
            {
                EditMode.instant.canControl = true;
            }, (int)ShowLackItem.Dimand, Convert.ToInt32(Singleton<TCommonConstantHorizManager>.Instance.GetItem(14, true).value));
        }
        else if (obj.Equals(watchResultBtn))
        {
            // Records the slot in solutionID so ShowUI reselects it when this view is shown again.
            NewSolutionView.FromTo = 1;
            solutionID = laskClickPos;
            DataManager.instant.TransformMode(TransformModeType.ToWatchResulut);
        }
        else if (obj.Equals(map0))
        {
            // IsChange is cleared before HasStep because HasStep reads it to decide whether to
            // show step info; returnT Edit keeps RefreshData from rebuilding entities.
            returnT = ReturnType.Edit;
            ActivateMapBtn.SetActive(true);
            CheckMode.IsChange = false;
            HasStep(1);
            laskClickPos = 1;
            EditMode.alreadyDrag = false;
            RefreshData(laskClickPos);
            RefreshStepDamage();
        }
        else if (obj.Equals(map1))
        {
            returnT = ReturnType.Edit;
            ActivateMapBtn.SetActive(true);
            CheckMode.IsChange = false;
            HasStep(2);
            laskClickPos = 2;
            EditMode.alreadyDrag = false;
            RefreshData(laskClickPos);
            RefreshStepDamage();

        }
        else if (obj.Equals(map2))
        {
            returnT = ReturnType.Edit;
            ActivateMapBtn.SetActive(true);
            CheckMode.IsChange = false;
            HasStep(3);
            laskClickPos = 3;
            EditMode.alreadyDrag = false;
            RefreshData(laskClickPos);
            RefreshStepDamage();

        }
    }


    /// <summary>
    /// Sets the slot as the local edit number and the one the buttons act on (laskClickPos), and
    /// loads its layout. Entities are rebuilt only when returnT is not Edit; a map bar click sets
    /// Edit, so selecting a slot only reloads its layout data.
    /// </summary>
    private void RefreshData(int index)
    {
        laskClickPos = index;
        DataManager.instant.homeLocalData.LocalEnabledEditNum = index;
        Singleton<MapModel>.Instance.InitNewLayout(index);
        if (returnT != ReturnType.Edit)
        {
            // Entities are rebuilt unless the guide is showing and does not ask for clearing;
            // danger points are shown in both cases.
            if (!Singleton<GuideModel>.Instance.showGuide || Singleton<GuideModel>.Instance.EditModeNeedClear)
            {
                ModeManager.instant.currentMode.ResetParam();
                ModeManager.instant.currentMode.DeleteAllEntity();
                ModeManager.instant.currentMode.CreatAllEntity();
            }

            ModeManager.instant.currentMode.ShowDangerPoints();
        }
    }
    /// <summary>
    /// Shows the step count and solution controls for slot index from its stored solution; an index
    /// of 0 or below changes nothing. With no solution, or after a change in check mode (IsChange),
    /// the step label and watch button are hidden.
    /// </summary>
    void HasStep(int index)
    {
        if (index <= 0)
        {
            return;
        }
        List<int> solution = Singleton<UserModel>.Instance.GetDefenseInfo(index).solution;
        if (solution != null && solution.Count > 0)
        {
            if (!CheckMode.IsChange)
            {
                watchResultBtn.SetActive(solution.Count > 0);
                catStep.gameObject.SetActive(solution.Count > 0);
                catStep.text = solution.Count.ToString();
                ActivateMapBtn.SetActive(solution.Count > 0);

                // These calls run after the count-based ones and override them, so with a solution
                // the step label, enable and watch buttons depend only on NeedForceLayout. One-key
                // layout also needs constant 56's value above MapLevel: value 5 with MapLevel 3
                // shows it, and MapLevel 5 hides it.
                ReturnBtn.SetActive(!Singleton<UserModel>.Instance.NeedForceLayout);
                changeMapBtn.SetActive(!Singleton<UserModel>.Instance.NeedForceLayout);
                Maps.SetActive(!Singleton<UserModel>.Instance.NeedForceLayout);
                RandomBuildBtn.SetActive(!Singleton<UserModel>.Instance.NeedForceLayout && int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(56, true).value) > Singleton<UserModel>.Instance.MapLevel);
                catStep.gameObject.SetActive(!Singleton<UserModel>.Instance.NeedForceLayout);
                ActivateMapBtn.SetActive(!Singleton<UserModel>.Instance.NeedForceLayout);
                watchResultBtn.SetActive(!Singleton<UserModel>.Instance.NeedForceLayout);
            }
            else
            {
                catStep.gameObject.SetActive(false);
                watchResultBtn.SetActive(false);
            }
        }
        else
        {
            catStep.gameObject.SetActive(false);
            watchResultBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Sums damage for units in currentUnitsData whose type is 201 to 299 and counts them. It then
    /// compares the count with the limit for the current MapLevel and updates highlights on the
    /// units in currentRestUnitsData.
    /// </summary>
    public void RefreshStepDamage()
    {
        int Damage = 0;
        int limit = 0;
        int Count = 0;
        foreach (KeyValuePair<Units, UnitsData> p in DataManager.instant.currentUnitsData)
        {
            if (p.Value.type > 200 && p.Value.type < 300)
            {
                Damage += Singleton<MapModel>.Instance.GetDamageOfSkinAndLevel(p.Value.level, p.Value.useSkin, "3", 1);
                Count++;
            }
        }
        // Shown as a tenth of the total, rounded down: a total of 57 shows 5.
        stepDamage.text = "" + Mathf.FloorToInt((float)Damage / 10);
        // The limit comes from the list-31 entry whose count equals MapLevel, with the last match
        // winning; with no match the limit stays 0 and Limit becomes true.
        Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(31).ForEach(x =>
        {
            if (x.count == Singleton<UserModel>.Instance.MapLevel)
                limit = int.Parse(x.consume);
        });
        Limit = Count >= limit;
        LimitLabel.text = StrUtil.GetText("已上阵守卫数:") + Count + "/" + limit;
        // At the limit every rest unit loses its highlight; below it, only rest units with level
        // above 0 are highlighted again, and the others keep their current state.
        if (Limit)
        {
            foreach (Units p in DataManager.instant.currentRestUnitsData.Keys)
            {
                p.GetComponent<HighlightableObject>().enabled = false;
            }
        }
        else
        {
            foreach (Units p in DataManager.instant.currentRestUnitsData.Keys)
            {
                if (DataManager.instant.currentRestUnitsData[p].level > 0)
                {
                    p.GetComponent<HighlightableObject>().enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Same save and switch to check mode as the save button, but leaves laskClickPos and CheckBack
    /// untouched.
    /// </summary>
    public void SaveGuideLayout()
    {
        Singleton<MapModel>.Instance.SaveLayout(Singleton<MapModel>.Instance.EditEnableLayout);
        DataManager.instant.TransformMode(TransformModeType.ToCheckMode);
    }

    /// <summary>
    /// Fills the cached button labels with localized text from StrUtil.
    /// </summary>
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI<UILabel>(ref label_return, StrUtil.GetText("返回"));
        UIUtility.Safe_NGUI<UILabel>(ref label_save, StrUtil.GetText("保存"));
        UIUtility.Safe_NGUI<UILabel>(ref label_use, StrUtil.GetText("启用"));
        UIUtility.Safe_NGUI<UILabel>(ref label_watch, StrUtil.GetText("观看解法"));
        UIUtility.Safe_NGUI<UILabel>(ref label_recom, StrUtil.GetText("推荐布局"));
        UIUtility.Safe_NGUI<UILabel>(ref label_change, StrUtil.GetText("更换地图"));
        UIUtility.Safe_NGUI<UILabel>(ref label_Step, StrUtil.GetText("步数"));
    }
}
