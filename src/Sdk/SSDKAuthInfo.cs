/// <summary>ShareSDK login data.</summary>
public class SSDKAuthInfo
{
    public string userName;
    public string userIcon;
}
