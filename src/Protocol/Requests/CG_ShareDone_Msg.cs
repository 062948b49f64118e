/// <summary>The request of NetMsgControl.RequestShareDone: WeChat says the share went out.</summary>
public class CG_ShareDone_Msg
{
}
