/*
 * Shows the guild box from UnionModel.Box: points over target, its state, and a claim button shown
 * only when state is 1. After a claim, the callback refreshes whichever tab UnionCenterView has
 * open.
 */
using System;
using UnityEngine;

/// <summary>The guild box tab: the guild's points toward the box, the box's state, and its claim once it can be claimed.</summary>
public class UnionBoxPage : AItemBase
{
    private UILabel Label_Points;
    private UILabel Label_State;
    private GameObject Button_Get;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_Points = UIUtility.GetComponent<UILabel>(Trans, "Label_Points");
        Label_State = UIUtility.GetComponent<UILabel>(Trans, "Label_State");
        Button_Get = UIUtility.Control("Button_Get", m_gameobj);
        UIUtility.BindClickEvent(Button_Get, OnClick);
    }

    public void RefreshContent(Action callBack = null)
    {
        GC_GuildBox_Msg box = Singleton<UnionModel>.Instance.Box;
        // The box state indexes this array: 0 too few points, 1 claimable, 2 claimed. Any other
        // value is outside the array and throws.
        string[] states = { "宝箱积分不足", "宝箱可领取", "宝箱已领取" };
        // For example, points 30 and target 50 show as 30/50.
        UIUtility.Safe_NGUI(ref Label_Points, box.points + "/" + box.target);
        UIUtility.Safe_NGUI(ref Label_State, StrUtil.GetText(states[box.state]));
        Button_Get.SetActive(box.state == 1);
        if (callBack != null)
            callBack();
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (CanClick() && obj.Equals(Button_Get))
            Singleton<NetMsgControl>.Instance.RequestGuildBoxReward(UnionCenterView.Instance.RefreshCurOpenPage);
    }
}
