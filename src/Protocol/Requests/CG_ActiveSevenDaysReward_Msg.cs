/// <summary>The request of NetMsgControl.RequestActiveSevenDaysReward.</summary>
public class CG_ActiveSevenDaysReward_Msg
{
    public int day;
}
