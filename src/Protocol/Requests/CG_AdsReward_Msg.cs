/// <summary>The request of NetMsgControl.RequestAdsReward.</summary>
public class CG_AdsReward_Msg
{
    public int type;
    public int value;
    /// <summary>The player's ad signature (AdsMgr.GetAdsMD5), which the server checks.</summary>
    public string sign;
}
