/*
 * Shows one activity-centre button bound to a TActivityBtnState row; clicks go to callBack, and
 * the select frame is shown or hidden through InSelect and NoSelect.
 */
using System;
using UnityEngine;

/// <summary>A button of the activity centre: its activity's name, its red point and its selection.</summary>
public class ActiveBtnItem : ASelectItemBase
{
    public Action<ActiveBtnItem> callBack;
    public ActivePageType Page;
    public TActivityBtnState tActiveBtns;
    private UILabel Label_Name;
    private UISprite RedPoint;
    private GameObject Select;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_Name = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        RedPoint = UIUtility.GetComponent<UISprite>(Trans, "RedPoint");
        Select = UIUtility.Control("Select", m_gameobj);
        // The select frame starts hidden until InSelect shows it.
        Select.SetActive(false);
        UIUtility.BindClickEvent(m_gameobj, OnClick);
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);
        // data must be a TActivityBtnState; otherwise tActiveBtns is null and the next line
        // throws.
        tActiveBtns = data as TActivityBtnState;
        Page = (ActivePageType)tActiveBtns.summary.ID;
        UIUtility.Safe_NGUI(ref Label_Name, StrUtil.GetText(tActiveBtns.summary.name));
        RefreshRedPt();
    }

    /// <summary>Its activity's red point (the activity id times 1000, any sub id).</summary>
    public void RefreshRedPt()
    {
        // Example: page 3 checks red point type 3000.
        RedPoint.gameObject.SetActive(Singleton<RedPointModel>.Instance.HaveRedPt((RedPointType)((int)Page * 1000)));
    }

    public override void InSelect()
    {
        Select.SetActive(true);
    }

    public override void NoSelect()
    {
        Select.SetActive(false);
    }

    public override void OnClick(GameObject obj)
    {
        // Clicks do nothing when CanClick refuses or no callBack is set.
        if (CanClick() && callBack != null)
            callBack(this);
    }
}
