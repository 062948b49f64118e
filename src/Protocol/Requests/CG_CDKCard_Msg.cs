/// <summary>The request of NetMsgControl.RequestCDKCard.</summary>
public class CG_CDKCard_Msg
{
    public string code;
}
