/// <summary>The request of NetMsgControl.RequestDailyTaskShowInfo.</summary>
public class CG_DailyTaskShowInfo_Msg
{
}
