/*
 * Keeps the current login's credentials by login type so a re-login can rebuild the ID, token,
 * nick name and head image. Setters store what each login path delivers. Each getter switches on
 * the static LoginType, falls back to the stored user record and then to its own last result,
 * because every getter writes its answer back into its field. The stored record is loaded only by
 * GetLastLoginType, so getters that need it see nothing until that has run.
 */
using UnityEngine;
using System;

#region 重登录数据
public class ReLoginMgr : Singleton<ReLoginMgr>
{
    LoginCallBackData WxCallData;
    QQLoginCallBackData QQCallData;
    QQInfoCallBackData QQInfo;
    FaceBookData faceBook;
    SSDKAuthInfo ShareSDKData;
    UserPrefsData user;
    /// <summary>
    /// One generator kept on the instance, so repeated RandomIcon calls share it.
    /// </summary>
    System.Random random;
    /// <summary>
    /// Upper bound for random head images, read once from configuration; 0 means it has not been
    /// read yet.
    /// </summary>
    private int MaxPeople;

    #region String
    string nickName = string.Empty;
    string HeadUrl = string.Empty;
    string UID = string.Empty;
    string Token = string.Empty;
    string phoneCode = string.Empty;
    string UUID = string.Empty;
    string PhoneNum = string.Empty;
    #endregion

    /// <summary>
    /// Static, so LoginBase reads the current type directly when verifying with the server.
    /// </summary>
    public static ReLoginType LoginType;

    public string PhoneCode { get { return phoneCode; } }


    public ReLoginMgr()
    {
        random = new System.Random();
    }

    /// <summary>
    /// Leaves UUID, PhoneNum and faceBook untouched, so the getters for those types can still
    /// return the previous values.
    /// </summary>
    public void InitReLoginData()
    {
        nickName = string.Empty;
        HeadUrl = string.Empty;
        UID = string.Empty;
        Token = string.Empty;
        phoneCode = string.Empty;
        WxCallData = null;
        QQCallData = null;
        QQInfo = null;
        user = null;
        MaxPeople = 0;

        ShareSDKData = null;
        LoginType = ReLoginType.None;
    }

    public string GetLocalUID()
    {
       // Also overwrites the cached UID, so a later GetUID fallback returns this value.
       return  UID = user != null ? user.playerID : UID;
    }
    public string GetLocalToken()
    {
        return Token = user != null ? user.playerToken : Token;
    }
    public string GetUID()
    {
        switch (LoginType)
        {
            case ReLoginType.None:
            case ReLoginType.PCLogin: UID = user != null ? user.playerID : UID; break;
            // Each case keeps the previous UID when its source data is missing, so a missing
            // payload never blanks the value.
            case ReLoginType.QQLogin: UID = QQCallData != null ? QQCallData.openid : UID; break;
            case ReLoginType.WxLogin: UID = WxCallData != null ? WxCallData.openid : UID; break;
            // A UUID set in this session wins. Otherwise the stored guest record is used and
            // copied into UUID, so the next call takes the first branch.
            case ReLoginType.UUID:
                {
                    if (!string.IsNullOrEmpty(UUID))
                        UID = UUID;
                    else
                        UID = UUID = user != null && user.UUData != null ? user.UUData.UUID : UID;
                    break;
                }
            case ReLoginType.MPhone:
                {
                    if (!string.IsNullOrEmpty(PhoneNum))
                        UID = PhoneNum;
                    else
                        UID = PhoneNum = user != null && user.phoneData != null ? user.phoneData.PhoneNum : UID;
                    break;
                }
            case ReLoginType.FaceBook: UID = faceBook != null ? faceBook.openid : UID; break;
        }
        Debug.Log("====UID:" + UID + "====");
        return UID;
    }
    public string GetToken()
    {

        switch (LoginType)
        {
            case ReLoginType.None:
            case ReLoginType.PCLogin: Token = user != null ? user.playerToken : Token; break;
            case ReLoginType.QQLogin: Token = QQCallData != null ? QQCallData.access_token : Token; break;
            case ReLoginType.WxLogin: Token = WxCallData != null ? WxCallData.access_token : Token; break;
            // For guests the token is the UUID itself, matching UULogin, which saves the same
            // string as both. With no UUID and no stored record it falls back to the UID field.
            case ReLoginType.UUID:
                {
                    if (!string.IsNullOrEmpty(UUID))
                        Token = UUID;
                    else
                        Token = user != null && user.UUData != null ? user.UUData.Token : UID;
                    break;
                }
            case ReLoginType.MPhone:
                {
                    if (!string.IsNullOrEmpty(PhoneNum))
                        Token = PhoneNum;
                    else
                        Token = user != null && user.phoneData != null ? user.phoneData.Token : PhoneNum;
                    break;
                }
            case ReLoginType.FaceBook: Token = faceBook != null ? faceBook.Token : Token; break;
        }
        // Logs only whether a token exists, never its value.
        Debug.Log("====Token:" + (string.IsNullOrEmpty(Token) ? string.Empty : "***") + "====");
        return Token;
    }
    public string GetNickName()
    {

        switch (LoginType)
        {
            case ReLoginType.None:
            case ReLoginType.PCLogin:
                {
                    nickName = user != null && !string.IsNullOrEmpty(user.nickname) ? user.nickname : nickName;
                    break;
                }
            case ReLoginType.QQLogin:
                {
                    if (QQInfo == null && user != null)
                    {
                        QQInfo = user.QQInfoData;
                    }
                    nickName = QQInfo != null ? QQInfo.nickname : nickName;
                }
                break;
            // Here the nick name comes from the auth info and becomes empty when it is missing,
            // unlike the other cases, which keep the previous name.
            case ReLoginType.WxLogin: nickName = ShareSDKData != null && !string.IsNullOrEmpty(ShareSDKData.userName) ? ShareSDKData.userName : string.Empty;
                break;
            case ReLoginType.UUID:
                {
                    nickName = user != null && user.UUData != null && !string.IsNullOrEmpty(user.UUData.nickname) ? user.UUData.nickname : nickName;
                    break;
                }
            case ReLoginType.MPhone:
                {
                    nickName = user != null && user.phoneData != null && !string.IsNullOrEmpty(user.phoneData.nickname) ? user.phoneData.nickname : nickName;
                    break;
                }
            case ReLoginType.FaceBook: nickName = ShareSDKData != null && !string.IsNullOrEmpty(ShareSDKData.userName) ? ShareSDKData.userName : string.Empty; break;

        }
        return nickName;
    }
    public string GetHeadUrl()
    {
        switch (LoginType)
        {
            case ReLoginType.None:
            case ReLoginType.PCLogin:
                {
                    // Order: the stored head image, then the value already held, then a new random
                    // index. RandomIcon also saves that index, so the same image comes back next
                    // time.
                    HeadUrl = user != null && !string.IsNullOrEmpty(user.headImage) ? user.headImage : string.IsNullOrEmpty(HeadUrl) ? RandomIcon() : HeadUrl;
                    break;
                }
            case ReLoginType.QQLogin:
                {
                    if (QQInfo == null && user != null)
                    {
                        QQInfo = user.QQInfoData;
                    }
                    HeadUrl = QQInfo != null ? QQInfo.figureurl_qq_1 : HeadUrl;
                }
                break;
            // A user icon of 10 characters or fewer counts as absent and is replaced by a random
            // index.
            case ReLoginType.WxLogin: HeadUrl = ShareSDKData != null && ShareSDKData.userIcon.Length > 10 ? ShareSDKData.userIcon : RandomIcon(); break;
            case ReLoginType.UUID:
                {
                    HeadUrl = user != null && !string.IsNullOrEmpty(user.headImage) ? user.headImage : string.IsNullOrEmpty(HeadUrl) ? RandomIcon() : HeadUrl;
                    break;
                }

            case ReLoginType.MPhone:
                {
                    HeadUrl = user != null && !string.IsNullOrEmpty(user.headImage) ? user.headImage : string.IsNullOrEmpty(HeadUrl) ? RandomIcon() : HeadUrl;
                    break;
                }
            case ReLoginType.FaceBook: HeadUrl = ShareSDKData != null && ShareSDKData.userIcon.Length > 10 ? ShareSDKData.userIcon : RandomIcon(); break;

        }
        return HeadUrl;
    }

    private string RandomIcon()
    {
        if (MaxPeople == 0) {
            // Parsed with int.Parse, so a non-numeric configuration value throws here.
            MaxPeople = int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(114).value);
        }
        // Next's upper bound is exclusive, so the +1 makes MaxPeople reachable: with MaxPeople 52
        // the result is 1 to 52.
        int headIndex = random.Next(1, MaxPeople + 1);
        Singleton<UtilsTools>.Instance.setUserData(isCallBack: string.Empty, openid: string.Empty, access_token: string.Empty, headImage: headIndex.ToString(), loginType: ReLoginType.None, QQCallData: null, UUData: null, phoneData: null, faceBook: null, isScuess: string.Empty);

        return headIndex.ToString();
    }

    /// <summary>
    /// 获取上次最后一次登录
    /// </summary>
    /// <returns></returns>
    public ReLoginType GetLastLoginType()
    {
        // Loads the stored record on the first call and keeps it; this is what makes the record
        // available to the other getters.
        if (user == null)
        {
            user = Singleton<UtilsTools>.Instance.ReadUserData();
        }
        if (user != null)
        {
            return user.loginType;
        }
        else
        {
            return ReLoginType.None;
        }
    }
    public void SetWXData(LoginCallBackData data)
    {
        WxCallData = data;
    }

    public void SetSSdkData(SSDKAuthInfo data)
    {
        // Also primes HeadUrl and nickName, which become the fallbacks the getters keep when their
        // own source is missing.
        ShareSDKData = data;
        HeadUrl = data.userIcon;
        nickName = data.userName;
    }

    public void SetQQInfoData(QQInfoCallBackData data)
    {
        QQInfo = data;
        Singleton<UtilsTools>.Instance.setUserData(string.Empty, string.Empty, string.Empty, string.Empty, ReLoginType.None, data, null, null, null, string.Empty);
    }

    public void SetQQData(QQLoginCallBackData data)
    {
        QQCallData = data;
    }
    public void SetUUID(string uuid)
    {
        UUID = uuid;
    }

    public void SetPhoneNum(string phone)
    {
        PhoneNum = phone;
    }

    public void SetFaceBookData(FaceBookData data)
    {
        faceBook = data;
        Singleton<UtilsTools>.Instance.setUserData(string.Empty, string.Empty, string.Empty, string.Empty, ReLoginType.None, null, null, null, data, string.Empty);

    }

    public void SaveNickName(string name)
    {
        // Only guest and phone logins keep a nick name in the stored record, and other types are
        // ignored. The existing record is updated, so its other fields are kept.
        if (LoginType == ReLoginType.UUID)
        {
            UUIDData uuData = user != null && user.UUData != null ? user.UUData : new UUIDData();
            if (uuData == null)
            {
                uuData = new UUIDData();
            }
            uuData.nickname = name;
            Singleton<UtilsTools>.Instance.setUserData(string.Empty, string.Empty, string.Empty, string.Empty, ReLoginType.None, null, uuData, null, null, string.Empty);

        }
        else if (LoginType == ReLoginType.MPhone)
        {
            PhoneData data = user != null && user.phoneData != null ? user.phoneData : new PhoneData();
            data.nickname = name;

            Singleton<UtilsTools>.Instance.setUserData(string.Empty, string.Empty, string.Empty, string.Empty, ReLoginType.None, null, null, data, null, string.Empty);
        }
    }
    public void SavaPhoneCode(string code)
    {
        phoneCode = code;
    }



    public void Regist()
    {
        // Applies to guests only, registering with the ID and token from GetUID and GetToken.
        if (LoginType == ReLoginType.UUID)
        {
            LoginServerTest.Instance.RegistAccountNormal(Singleton<ReLoginMgr>.Instance.GetUID(), Singleton<ReLoginMgr>.Instance.GetToken(), "10000000000");
        }
    }
}

#endregion
