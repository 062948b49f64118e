/// <summary>The request of NetMsgControl.RequestDayRechargeActivity.</summary>
public class CG_DayRechargeActivity_Msg
{
}
