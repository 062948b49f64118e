/*
 * Daily recharge page inside the activity center. setObj finds the child widgets and binds a click
 * on the title icon. RefreshContent loads the background, fills the grid with every TTailyRecharge
 * item, relabels the page and sets the box icon from ActivityModel.CanGetDrBox, then runs the
 * callback. Clicking the title icon asks ActivityModel to claim the box, and on success the box
 * state is set to false.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class ActiveEveryDayRechargeView : AItemBase
{
    private GameObject title_icon;

    private UILabel lb_tips;

    private GameObject openIcon;

    private GameObject closeIcon;

    private UIActionGridGroup<ActiveEveryDayRechargeItem> itemGroup;

    private UITexture texture;


    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        title_icon = UIUtility.Control("title_icon", m_gameobj);
        lb_tips = UIUtility.GetComponent<UILabel>(Trans, "Label_tip");
        texture = UIUtility.GetComponent<UITexture>(Trans, "bg");
        itemGroup = new UIActionGridGroup<ActiveEveryDayRechargeItem>();
        itemGroup.setObj(UIUtility.Control("grid", m_gameobj), SortUtility.SortByNameUp);
        openIcon = UIUtility.Control("iconOpen", title_icon);
        closeIcon = UIUtility.Control("icon", title_icon);
        UIUtility.BindClickEvent(title_icon, OnClick, false);
    }

    /// <summary>
    /// The callback runs right after the grid is filled, so it can run before the background
    /// texture has arrived. Setting callback to null afterwards only clears the local parameter.
    /// </summary>
    public void RefreshContent(Action callback = null)
    {
        string url = "active_daily_Buy_bar.jpg";
        TextrueLoadMgr.GetInstance().GetTextureByName(url, refreshTexture);
        List<TTailyRecharge> list = new List<TTailyRecharge>();
        list.AddRange(Singleton<TTailyRechargeManager>.Instance.GetAllItem());
        itemGroup.DefaultRefresh(list, 0);
        RefreshLabel();
        CanOpenBox(Singleton<ActivityModel>.Instance.CanGetDrBox);
        if (callback != null)
        {
            callback();
            callback = null;
        }
    }

    private void refreshTexture(Texture2D tex)
    {
        texture.mainTexture = tex;
    }

    /// <summary>
    /// When can is true the "icon" child is shown and "iconOpen" is hidden; when false it is the
    /// other way round.
    /// </summary>
    private void CanOpenBox(bool can)
    {
        openIcon.SetActive(!can);
        closeIcon.SetActive(can);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
        {
            return;
        }
        if (obj.Equals(title_icon))
        {
            Singleton<ActivityModel>.Instance.sendGetDrRechargeBox(delegate
            {
                CanOpenBox(false);
            }, null);
        }
    }

    /// <summary>
    /// The tip is always set; item labels are refreshed only when the grid has entries.
    /// </summary>
    public override void RefreshLabel()
    {
        UIUtility.Safe_NGUI(ref lb_tips, StrUtil.GetText("温馨提示:本页面购买不计入首充活动"));
        if (itemGroup == null || itemGroup.CurList.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < itemGroup.CurList.Count; i++)
        {
            itemGroup.CurList[i].RefreshLabel();
        }
    }
}
