/*
 * Base for one-reward-a-day pages: subclasses supply the day, the claimed flag, the countdown text
 * and the claim request, and this class draws them and guards the button.
 */
using System;
using UnityEngine;

/// <summary>
/// A page that gives one reward a day (the seven-day login, the holiday seven days): the day, the
/// time left, and a claim button that turns to "claimed".
/// </summary>
public abstract class DayClaimPage : ActivityPage
{
    private UILabel Label_Day;
    private UILabel Label_Time;
    private GameObject Button_Get;
    private UILabel Label_Get;

    protected abstract int CurDay { get; }

    protected abstract bool Claimed { get; }

    protected abstract string LeftTime();

    /// <summary>
    /// Implementations must call done when the claim completes, or the labels keep their old state.
    /// </summary>
    protected abstract void Claim(Action done);

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_Day = UIUtility.GetComponent<UILabel>(Trans, "Label_Day");
        Label_Time = UIUtility.GetComponent<UILabel>(Trans, "Label_Time");
        Button_Get = UIUtility.Control("Button_Get", m_gameobj);
        Label_Get = UIUtility.GetComponent<UILabel>(Button_Get.transform, "Label_Get");
        UIUtility.BindClickEvent(Button_Get, OnClick);
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref Label_Day, StrUtil.GetText("第{0}天", CurDay));
        UIUtility.Safe_NGUI(ref Label_Time, LeftTime());
        UIUtility.Safe_NGUI(ref Label_Get, StrUtil.GetText(Claimed ? "已领取" : "领取"));
    }

    public override void Update()
    {
        base.Update();
        // Only the countdown is redrawn each frame; the other labels change on RefreshLabel.
        UIUtility.Safe_NGUI(ref Label_Time, LeftTime());
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // Clicks on anything but Button_Get are ignored.
        if (!CanClick() || !obj.Equals(Button_Get))
            return;
        if (Claimed)
        {
            DebugManager.AlertMsg("今日奖励已领取", true);
            return;
        }
        // RefreshLabel is passed as the done callback, so the button text turns to claimed once
        // the claim finishes.
        Claim(RefreshLabel);
    }
}
