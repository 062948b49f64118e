/// <summary>Red point types; an activity's is its id times 1000.</summary>
public enum RedPointType
{
    Recharge = 1,
    Lottery = 1000,
    DayRecharge = 3000,
    SevenDay = 4000,
    EveryDay = 5000,
    MonthVip = 7000,
    SevenNewYear = 8000,
    SkinGift = 9000,
}
