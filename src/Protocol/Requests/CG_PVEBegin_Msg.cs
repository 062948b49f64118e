/// <summary>The request of NetMsgControl.RequestPVEBegin.</summary>
public class CG_PVEBegin_Msg
{
    public int type;
    public int level;
}
