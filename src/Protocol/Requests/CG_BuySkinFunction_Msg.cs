/// <summary>The request of NetMsgControl.RequestBuySkinFunction.</summary>
public class CG_BuySkinFunction_Msg
{
    public int skinId;
    public long onlyId;
}
