/// <summary>The request of NetMsgControl.RequestActiveLotteryData.</summary>
public class CG_ActiveLotteryData_Msg
{
}
