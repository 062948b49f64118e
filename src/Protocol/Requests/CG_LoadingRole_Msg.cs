/// <summary>The request of NetMsgControl.RequestLoadingRole.</summary>
public class CG_LoadingRole_Msg
{
    public string image;
    public string name;
    public string countryCode;
}
