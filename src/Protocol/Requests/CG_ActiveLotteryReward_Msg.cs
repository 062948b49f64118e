/// <summary>The request of NetMsgControl.RequestActiveLotteryReward.</summary>
public class CG_ActiveLotteryReward_Msg
{
}
