/*
 * Decides per device model whether UI views need their anchors adjusted, using two '|'-separated
 * model lists read from config items 144 and 145. It also polls screen orientation so the listed
 * views refresh their anchors when the orientation changes. Init must run before NeedSetAnchor or
 * DownAnchor are read, because it sets the model and fills both lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 锚点的判断 兼容挖孔屏 画质屏 锚点处理
/// </summary>
public class AnchorMgr : Singleton<AnchorMgr>
{
    public string CurDeviceModel{get;set;} //当前型号
    public TCommonConstantHoriz leftHor;
    List<string> anchorLeftList = new List<string>();
    public TCommonConstantHoriz downHor;
    List<string> anchorDownList = new List<string>();
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(string curModle)
    {
        // Spaces are removed so "AB 12" matches a list entry "AB12". List entries are not
        // stripped, so they must already be written without spaces.
        CurDeviceModel = curModle.Replace(" ", String.Empty);
        Debug.LogWarning("当前设备：====>  " + CurDeviceModel);
        InitList();
    }

    private void InitList()
    {
        // The lists are cleared first so that calling Init again replaces their entries rather
        // than appending to them.
        anchorLeftList.Clear();
        anchorDownList.Clear();
        leftHor = Singleton<TCommonConstantHorizManager>.Instance.GetItem(144);
        string[] allArr = leftHor.value.Split('|');
        for (int i = 0; i < allArr.Length; i++)
        {
            anchorLeftList.Add(allArr[i]);
        }
        downHor = Singleton<TCommonConstantHorizManager>.Instance.GetItem(145);
        string[] allArr2 = downHor.value.Split('|');
        for (int i = 0; i < allArr2.Length; i++)
        {
            anchorDownList.Add(allArr2[i]);
        }
    }
    /// <summary>
    /// 机型是否要设置锚点
    /// </summary>
    public bool NeedSetAnchor
    {
        get
        {
            // This is an exact, case-sensitive match against the whole model string.
            return anchorLeftList.Contains(CurDeviceModel);
        }
    }
    /// <summary>
    /// 机型是否要设置锚点
    /// </summary>
    public bool DownAnchor
    {
        get
        {
            return (anchorDownList.Contains(CurDeviceModel));
        }
    }
    /// <summary>
    /// 方向是不是向右
    /// </summary>
    public bool IsScapeRight
    {
        get{
            return Screen.orientation == ScreenOrientation.LandscapeRight;
        }
    }
    /// <summary>
    /// 方向是不是向左
    /// </summary>
    public bool IsScapeLeft
    {
        get{
            return Screen.orientation == ScreenOrientation.LandscapeLeft;
        }
    }
    int timeflag;
    ScreenOrientation curOrientation;
    /// <summary>
    /// 页面要挂点常判断的点
    /// </summary>
    public void CheckCurAnchor(){
       timeflag ++;
       // Orientation is sampled only on every 60th call, for example calls 60, 120 and 180.
       if(timeflag % 60 != 0)return;
       // curOrientation starts at the enum's default value, so the first sampled orientation that
       // differs from it triggers a refresh of every listed view.
       if(curOrientation == Screen.orientation) return;
       curOrientation = Screen.orientation;
       NewHomeView.Instance.RefreshAnchor();
       NewEditView.Instance.RefreshAnchor();
       NewAttackView.Instance.RefreshAnchor();
       NewAttackingView.Instance.RefreshAnchor();
       NewResultView.Instance.RefreshAnchor();
       NewMapEdittView.Instance.RefreshAnchor();
       NewReplayView.Instance.RefreshAnchor();
       NewSolutionView.Instance.RefreshAnchor();
    }
}
