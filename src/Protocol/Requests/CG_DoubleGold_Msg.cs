/// <summary>The request of NetMsgControl.RequestDoubleGold.</summary>
public class CG_DoubleGold_Msg
{
    public int useType;
}
