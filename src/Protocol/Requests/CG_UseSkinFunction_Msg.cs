/// <summary>The request of NetMsgControl.RequestUseSkinFunction.</summary>
public class CG_UseSkinFunction_Msg
{
    public long onlyId;
    public int skinId;
    public bool use;
}
