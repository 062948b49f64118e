/// <summary>The request of NetMsgControl.RequestActiveDoLottery.</summary>
public class CG_ActiveDoLottery_Msg
{
    public int type;
    public int useType;
}
