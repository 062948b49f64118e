/// <summary>The request of NetMsgControl.RequestReport.</summary>
public class CG_Report_Msg
{
    public int type;
    public long uid;
}
