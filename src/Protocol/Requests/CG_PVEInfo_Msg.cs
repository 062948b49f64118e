/// <summary>The request of NetMsgControl.RequestPVEInfo.</summary>
public class CG_PVEInfo_Msg
{
    public int type;
}
