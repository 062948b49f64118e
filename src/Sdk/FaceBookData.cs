/// <summary>Facebook login data.</summary>
public class FaceBookData
{
    public string openid;
    public string Token;
}
