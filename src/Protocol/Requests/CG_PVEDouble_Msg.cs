/// <summary>The request of NetMsgControl.RequestPVEDouble.</summary>
public class CG_PVEDouble_Msg
{
    public int type;
    public int level;
    public int star;
    public int useType;
}
