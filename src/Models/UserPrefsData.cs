/// <summary>The login data kept on the device.</summary>
public class UserPrefsData
{
    /// <summary>
    /// Held as a string, as isScuess is, not as a bool.
    /// </summary>
    public string isCallBack;
    public string playerID;
    public string playerToken;
    public string headImage;
    public string nickname;
    /// <summary>
    /// A ReLoginType, whose explicit numbers keep saved values stable.
    /// </summary>
    public ReLoginType loginType;
    public QQInfoCallBackData QQInfoData;
    public UUIDData UUData;
    public PhoneData phoneData;
    public FaceBookData faceBook;
    public string isScuess;
}
