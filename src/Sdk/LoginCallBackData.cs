/// <summary>WeChat login data.</summary>
public class LoginCallBackData
{
    public string openid;
    public string access_token;
}
