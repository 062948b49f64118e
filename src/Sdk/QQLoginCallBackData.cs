/// <summary>QQ login data.</summary>
public class QQLoginCallBackData
{
    public string openid;
    public string access_token;
}
