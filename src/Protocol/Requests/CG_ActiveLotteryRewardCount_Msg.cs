/// <summary>The request of NetMsgControl.RequestActiveLotteryRewardCount.</summary>
public class CG_ActiveLotteryRewardCount_Msg
{
    public int boxId;
}
