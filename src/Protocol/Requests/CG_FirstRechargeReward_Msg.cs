/// <summary>The request of NetMsgControl.RequestFirstRechargeReward.</summary>
public class CG_FirstRechargeReward_Msg
{
}
