using LitJson;
using UnityEngine;

/// <summary>The login data kept on the device (PlayerPrefs, as JSON).</summary>
public class UtilsTools : Singleton<UtilsTools>
{
    public const string PrefsKey = "UserPrefsData";

    private UserPrefsData data;

    /// <summary>
    /// The login data kept on the device, or null when nothing is kept. It is one object for the
    /// whole run, so every reader sees what setUserData wrote since.
    /// </summary>
    public UserPrefsData ReadUserData()
    {
        if (data == null)
        {
            string json = PlayerPrefs.GetString(PrefsKey);
            if (!string.IsNullOrEmpty(json))
                data = JsonMapper.ToObject<UserPrefsData>(json);
        }
        return data;
    }

    /// <summary>
    /// Saves login data over what is saved: an empty string, ReLoginType.None or null leaves
    /// that part as it was.
    /// </summary>
    public void setUserData(string isCallBack, string openid, string access_token, string headImage, ReLoginType loginType, QQInfoCallBackData QQCallData, UUIDData UUData, PhoneData phoneData, FaceBookData faceBook, string isScuess)
    {
        UserPrefsData user = data = ReadUserData() ?? new UserPrefsData();
        if (!string.IsNullOrEmpty(isCallBack)) user.isCallBack = isCallBack;
        if (!string.IsNullOrEmpty(openid)) user.playerID = openid;
        if (!string.IsNullOrEmpty(access_token)) user.playerToken = access_token;
        if (!string.IsNullOrEmpty(headImage)) user.headImage = headImage;
        if (loginType != ReLoginType.None) user.loginType = loginType;
        if (QQCallData != null) user.QQInfoData = QQCallData;
        if (UUData != null) user.UUData = UUData;
        if (phoneData != null) user.phoneData = phoneData;
        if (faceBook != null) user.faceBook = faceBook;
        if (!string.IsNullOrEmpty(isScuess)) user.isScuess = isScuess;
        PlayerPrefs.SetString(PrefsKey, JsonMapper.ToJson(user));
    }
}
