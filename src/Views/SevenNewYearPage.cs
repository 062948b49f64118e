/*
 * Fills DayClaimPage's hooks from ActivityModel's holiday data. Unlike SevenDayPage, it takes the
 * time left from GetActiveLeftTime with activity id 8.
 */
using System;

/// <summary>The holiday seven-day page.</summary>
public class SevenNewYearPage : DayClaimPage
{
    protected override int CurDay
    {
        get { return Singleton<ActivityModel>.Instance.SevenNewYearCurDay; }
    }

    protected override bool Claimed
    {
        get { return Singleton<ActivityModel>.Instance.IsGetCurSeverNewYearReward; }
    }

    protected override string LeftTime()
    {
        return Singleton<ActivityModel>.Instance.GetActiveLeftTime(8);
    }

    protected override void Claim(Action done)
    {
        Singleton<ActivityModel>.Instance.GetSevenNewYearReward(done);
    }
}
