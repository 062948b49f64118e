/// <summary>The request of NetMsgControl.RequestRecharge: a paid purchase (1 a treasure pack, 2 a daily top-up tier, 3 the skin pack).</summary>
public class CG_Recharge_Msg
{
    public int kind;
    public string productId;
}
