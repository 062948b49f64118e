/// <summary>
/// Phone login details held in UserPrefsData: number, token, nickname.
/// </summary>
public class PhoneData
{
    public string PhoneNum;
    public string Token;
    public string nickname;
}
