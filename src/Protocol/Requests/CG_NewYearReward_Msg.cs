/// <summary>The request of NetMsgControl.RequestNewYearReward.</summary>
public class CG_NewYearReward_Msg
{
    public int day;
}
