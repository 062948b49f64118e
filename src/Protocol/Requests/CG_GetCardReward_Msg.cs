/// <summary>The request of NetMsgControl.RequestGetCardReward: today's reward of a card (1 month, 2 year).</summary>
public class CG_GetCardReward_Msg
{
    public int type;
}
