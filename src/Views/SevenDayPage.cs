/*
 * Fills DayClaimPage's hooks from ActivityModel's seven-day data: the current day, whether today
 * is claimed, the time left, and the claim, which gets DayClaimPage's callback.
 */
using System;

/// <summary>The seven-day login page.</summary>
public class SevenDayPage : DayClaimPage
{
    protected override int CurDay
    {
        get { return Singleton<ActivityModel>.Instance.SevenCurDay; }
    }

    protected override bool Claimed
    {
        get { return Singleton<ActivityModel>.Instance.IsGetCurSeverDayReward; }
    }

    protected override string LeftTime()
    {
        return Singleton<ActivityModel>.Instance.GetLeftTime();
    }

    protected override void Claim(Action done)
    {
        Singleton<ActivityModel>.Instance.GetSevenDayReward(done);
    }
}
