/// <summary>The request of NetMsgControl.RequestOther.</summary>
public class CG_Other_Msg
{
    public long id;
}
