/// <summary>The request of NetMsgControl.RequestDayRechargeGetBoxReward.</summary>
public class CG_DayRechargeGetBoxReward_Msg
{
}
