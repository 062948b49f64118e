/// <summary>The request of NetMsgControl.RequestSearchOpponent: 0 a match, 1 the battle in progress, 2 a counterattack on uid.</summary>
public class CG_SearchOpponent_Msg
{
    public int type;
    public long uid;
}
