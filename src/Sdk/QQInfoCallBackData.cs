/// <summary>QQ user info.</summary>
public class QQInfoCallBackData
{
    public string nickname;
    public string figureurl_qq_1;
}
