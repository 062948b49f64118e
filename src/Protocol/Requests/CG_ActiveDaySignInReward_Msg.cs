/// <summary>The request of NetMsgControl.RequestActiveDaySignInReward.</summary>
public class CG_ActiveDaySignInReward_Msg
{
    public int month;
    public int day;
}
