/// <summary>The request of NetMsgControl.RequestAdsReward.</summary>
public class CG_AdsReward_Msg
{
    public int type;
    public int value;
}
