/*
 * Drives the map layout editing screen in two sub-modes chosen through the static subMode: Map,
 * keyed on the player's map level, and LevelUp, keyed on a cup-derived level. ShowUI sets up the
 * right anchor, plays the scene music, sets editmapreturn and shows the one-key layout button only
 * when constant item 56 exceeds that level. Refresh recomputes guard damage and the guard limit,
 * then turns highlighting of units in currentRestUnitsData on or off. OnClick requests a random
 * layout, leaves the editor, or saves and moves to check mode.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// The two values select different level sources and server requests throughout NewMapEdittView.
/// </summary>
public enum NewMapEditMode
{
    LevelUp,
    Map,
}

public class NewMapEdittView : APanelBase
{
    //自定义数据
    public static NewMapEditMode subMode = NewMapEditMode.LevelUp;





    private GameObject OneKeyLayout;
    private GameObject ReturnBtn;
    private GameObject SaveBtn;

    UILabel stepDamage;
    UILabel LimitLabel;
    UILabel ModeTitle;

    UILabel lb_return;
    UILabel lb_save;
    UILabel lb_OneKeyLayout;

    /// <summary>
    /// 绑定右上角模式切换按钮
    /// </summary>
    UIAnchor rightAnchor;

    public static NewMapEdittView Instance
    {
        get
        {
            return Singleton<NewMapEdittView>.Instance;
        }
    }
    /// <summary>
    /// True once the number of placed guards reaches the limit for the current level; only
    /// RefreshStepDamage sets it.
    /// </summary>
    public bool Limit
    {
        get;
        private set;
    }

    /// <summary>
    /// Set by ShowUI and cleared by the return button.
    /// </summary>
    public static bool editmapreturn = false;

    public override void Init()
    {
        base.Init();
        OneKeyLayout = Control("RandomBuildBtn");
        ReturnBtn = Control("ReturnBtn");
        SaveBtn = Control("SaveBtn");

        ModeTitle = GetComponent<UILabel>("TitleLabel");
        stepDamage = GetComponent<UILabel>("Label_DamagePerStep");
        LimitLabel = GetComponent<UILabel>("LimitLabel");

        lb_return = UIUtility.GetComponent<UILabel>(ReturnBtn.transform, "Label");
        lb_save = UIUtility.GetComponent<UILabel>(SaveBtn.transform, "Label");
        lb_OneKeyLayout = UIUtility.GetComponent<UILabel>(OneKeyLayout.transform, "Label");
        //获取绑定右上角对象
        rightAnchor = UIUtility.GetComponent<UIAnchor>(Trans, "Right");
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(OneKeyLayout, OnClick);
        UIUtility.BindClickEvent(ReturnBtn, OnClick);
        UIUtility.BindClickEvent(SaveBtn, OnClick);
        
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(OneKeyLayout);
        UIUtility.RemoveClickEvent(ReturnBtn);
        UIUtility.RemoveClickEvent(SaveBtn);
    }
    /// <summary>
    /// Does nothing unless the view is open, the anchor exists and AnchorMgr asks for anchoring; it
    /// then uses an x offset of -75 when IsScapeRight is set, otherwise 0, and enables the anchor.
    /// </summary>
    public void RefreshAnchor()
    {
        if (!IsOpen)
            return;
        if (rightAnchor == null)
            return;
        if (!Singleton<AnchorMgr>.Instance.NeedSetAnchor)
            return;
        int xOffset = Singleton<AnchorMgr>.Instance.IsScapeRight ? -75 : 0;
        rightAnchor.pixelOffset.Set(xOffset, 0);
        rightAnchor.enabled = true;
    }



    public override void ShowUI(string uiName, bool isPlayTween = true)
    {
        base.ShowUI(uiName, isPlayTween);
        RefreshAnchor();
        Notification.Push(NotificationType.Sounds, 1, "scene music01");
        editmapreturn = true;
        if (subMode == NewMapEditMode.Map)
        {
            OneKeyLayout.SetActive(int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(56).value) > Singleton<UserModel>.Instance.MapLevel);
            ModeTitle.text = StrUtil.GetText("更换地图布局模式");
        }
        else
        {
            // Setting list 20 is reversed and scanned for the first entry whose consume value the
            // player's cup count meets; that entry's count becomes the level. E.g. reversed
            // consumes 3000, 1000, 0 with Cup 1500 skip 3000 and take the 1000 entry. No match
            // leaves level 0.
            var list = Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(20);
            list.Reverse();
            int level = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (Singleton<UserModel>.Instance.Cup >= int.Parse(list[i].consume))
                {
                    level = list[i].count;
                    break;
                }
            }

            OneKeyLayout.SetActive(int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(56).value) > level);
            ModeTitle.text = StrUtil.GetText("晋级布局模式");
        }


        RefreshLabel();
    }

    public override void Refresh()
    {
        base.Refresh();
        RefreshStepDamage();
    }

    /// <summary>
    /// Concatenates ElementModel's lists for each given unit type in array order into a new list,
    /// so callers can filter it without changing the model's lists.
    /// </summary>
    private List<ElementDataInfo> GetElement(UnitType[] type)
    {
        List<ElementDataInfo> _list = new List<ElementDataInfo>();
        _list.Clear();
        for (int i = 0; i < type.Length; i++)
        {
            List<ElementDataInfo> _element = Singleton<ElementModel>.Instance.GetElementInfoList(type[i]);
            for (int j = 0; j < _element.Count; j++)
            {
                _list.Add(_element[j]);
            }
        }
        return _list;
    }


    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (obj.Equals(OneKeyLayout))
        {
            if (subMode == NewMapEditMode.Map)
            {
                List<int> _infoList = new List<int>();
                // Door, box and guard elements with level above 0 are sent to the layout request
                // as table IDs.
                UnitType[] layoutTypes = new UnitType[3] { UnitType.Door, UnitType.Box, UnitType.Guard };
                List<ElementDataInfo> _element = GetElement(layoutTypes);
                for (int i = 0; i < _element.Count; i++)
                {
                    if (_element[i].Level > 0)
                    {
                        _infoList.Add(_element[i].Table.ID);
                    }
                }

                // Map control is given back if the tip is closed, and also through the second
                // callback of the layout request.
                NewTipView.Instance.CloseBtnEvent(() =>
                {
                    MapEditMode.instant.canControl = true;
                });
                NewTipView.Instance.ShowTip(TipType.OkAndCancle, StrUtil.GetText("推荐布局"),
                    StrUtil.GetText("使用一键布局你将随机获得一个布局") + "\n" + StrUtil.GetText("是否替换当前布局?"), () =>
                {
                    // Map mode asks for a layout with map id 0, saves it as the new defense,
                    // enables layout 1 and returns home.
                    Singleton<NetMsgControl>.Instance.RequestGetOneKeyLayout(0, _infoList, () =>
                    {

                        Singleton<NetMsgControl>.Instance.RequestSaveMap(NetMsgControl.newDefense, () =>
                        {
                            Singleton<UserModel>.Instance.OnRetEnableLayout(1);
                            DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
                        }, null, true);
                    }, () => { MapEditMode.instant.canControl = true; }, true);

                });
            }
            else if (subMode == NewMapEditMode.LevelUp)
            {
                List<int> _infoList = new List<int>();
                UnitType[] layoutTypes = new UnitType[3] { UnitType.Door, UnitType.Box, UnitType.Guard };
                List<ElementDataInfo> _element = GetElement(layoutTypes);
                for (int i = 0; i < _element.Count; i++)
                {
                    if (_element[i].Level > 0)
                    {
                        _infoList.Add(_element[i].Table.ID);
                    }
                }
                NewTipView.Instance.CloseBtnEvent(() =>
                {
                    MapEditMode.instant.canControl = true;
                });
                NewTipView.Instance.ShowTip(TipType.OkAndCancle, StrUtil.GetText("推荐布局"), StrUtil.GetText("使用一键布局你将随机获得一个布局") + "\n" + StrUtil.GetText("是否替换当前布局?"), () =>
                {
                    // Differs from Map mode only in passing NetMsgControl.newMapid and finishing
                    // with RequestFinishAdvanceMap instead of RequestSaveMap.
                    Singleton<NetMsgControl>.Instance.RequestGetOneKeyLayout(NetMsgControl.newMapid, _infoList, () =>
                    {
                        Singleton<NetMsgControl>.Instance.RequestFinishAdvanceMap(NetMsgControl.newDefense, () =>
                        {
                            Singleton<UserModel>.Instance.OnRetEnableLayout(1);
                            DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
                        }, null, true);

                    }, () => { MapEditMode.instant.canControl = true; }, true);
                });
            }


        }
        else if (obj.Equals(ReturnBtn))
        {
            // LevelUp returns straight home; Map reloads the player's current map through
            // InitNewMap and goes back to edit mode. Both reset EditMode.alreadyDrag.
            if(subMode == NewMapEditMode.LevelUp)
            {
                DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
                EditMode.alreadyDrag = false;
            }
            else
            {
                Singleton<MapModel>.Instance.InitNewMap(Singleton<UserModel>.Instance.MapId);
                DataManager.instant.TransformMode(TransformModeType.ToEditMode);
                EditMode.alreadyDrag = false;
            }
            NewEditView.Instance.returnT = ReturnType.MapOrLevUp;
            editmapreturn = false;
        }
        else
        {

            // Only the save button is left among the bound objects, so this branch saves the
            // promotion layout and enters check mode.
            Singleton<MapModel>.Instance.SaveLevelUpLayout();
            DataManager.instant.TransformMode(TransformModeType.ToCheckMode);
        }


    }


    public override void CloseUI()
    {
        base.CloseUI();
    }

    public void RefreshStepDamage()
    {
        int SumDamage = 0;
        int limit = 0;
        int SumGuardCount = 0;
        var list = Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(20);
        list.Reverse();
        int level = 0;
        for (int i = 0; i < list.Count; i++)
        {
            // LevelUp measures CurLevelUpCup and Map measures Cup, using the same first-match scan
            // as ShowUI.
            int cup = subMode == NewMapEditMode.LevelUp ? Singleton<UserModel>.Instance.CurLevelUpCup : Singleton<UserModel>.Instance.Cup;
            if (cup >= int.Parse(list[i].consume))
            {
                level = list[i].count;
                break;
            }
        }
        foreach (KeyValuePair<Units, UnitsData> item in DataManager.instant.currentUnitsData)
        {
            // Unit types strictly between 200 and 300 count as guards; each adds its skin- and
            // level-based damage and one to the guard count.
            if (item.Value.type > 200 && item.Value.type < 300)
            {
                SumDamage += Singleton<MapModel>.Instance.GetDamageOfSkinAndLevel(item.Value.level, item.Value.useSkin, "3");
                SumGuardCount += 1;
            }
        }
        // Shows the damage sum divided by 10 and floored, e.g. 257 shows 25.
        stepDamage.text = Mathf.FloorToInt((float)SumDamage / 10) + string.Empty;
        // Setting list 31 maps a level in count to a guard limit in consume, keyed on MapLevel in
        // Map mode and on the cup-derived level otherwise. With several matches the last one wins;
        // with none the limit stays 0, and Limit becomes true because any guard count is at least
        // 0.
        Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(31).ForEach(x =>
        {
            if (subMode == NewMapEditMode.Map)
            {
                if (x.count == Singleton<UserModel>.Instance.MapLevel)
                {

                    limit = int.Parse(x.consume);

                }
            }
            else
            {
                if (x.count == level)
                {

                    limit = int.Parse(x.consume);

                }
            }
        });

        // At the limit, highlighting is turned off on every unit in currentRestUnitsData; below
        // it, only those with level above 0 are highlighted.
        Limit = SumGuardCount >= limit;
        LimitLabel.text = StrUtil.GetText("已上阵守卫数:") + SumGuardCount + "/" + limit;
        if (Limit)
        {
            foreach (Units item in DataManager.instant.currentRestUnitsData.Keys)
            {
                item.GetComponent<HighlightableObject>().enabled = false;
            }
        }
        else
        {
            foreach (Units item in DataManager.instant.currentRestUnitsData.Keys)
            {
                if (DataManager.instant.currentRestUnitsData[item].level <= 0)
                    continue;
                item.GetComponent<HighlightableObject>().enabled = true;
            }
        }

    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_OneKeyLayout, StrUtil.GetText("推荐布局"));
        UIUtility.Safe_NGUI(ref lb_return, StrUtil.GetText("返回"));
        UIUtility.Safe_NGUI(ref lb_save, StrUtil.GetText("保存"));

    }
}
