/// <summary>The request of NetMsgControl.RequestSearchOpponent.</summary>
public class CG_SearchOpponent_Msg
{
    public int type;
    public long uid;
}
