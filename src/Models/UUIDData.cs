/// <summary>
/// UUID login details held in UserPrefsData: UUID, token, nickname.
/// </summary>
public class UUIDData
{
    public string UUID;
    public string Token;
    public string nickname;
}
