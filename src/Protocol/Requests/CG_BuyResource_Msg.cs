/// <summary>The request of NetMsgControl.RequestBuyResource.</summary>
public class CG_BuyResource_Msg
{
    public int id;
    public int count;
}
