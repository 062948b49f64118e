using System;
using UnityEngine;

/// <summary>The guild box tab: the guild's points toward the box, and the box's state.</summary>
public class UnionBoxPage : AItemBase
{
    private UILabel Label_Points;
    private UILabel Label_State;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_Points = UIUtility.GetComponent<UILabel>(Trans, "Label_Points");
        Label_State = UIUtility.GetComponent<UILabel>(Trans, "Label_State");
    }

    public void RefreshContent(Action callBack = null)
    {
        GC_GuildBox_Msg box = Singleton<UnionModel>.Instance.Box;
        string[] states = { "宝箱积分不足", "宝箱可领取", "宝箱已领取" };
        UIUtility.Safe_NGUI(ref Label_Points, box.points + "/" + box.target);
        UIUtility.Safe_NGUI(ref Label_State, StrUtil.GetText(states[box.state]));
        if (callBack != null)
            callBack();
    }
}
