using LitJson;
using UnityEngine;

/// <summary>The login data kept on the device (PlayerPrefs, as JSON).</summary>
public class UtilsTools : Singleton<UtilsTools>
{
    public const string PrefsKey = "UserPrefsData";

    /// <summary>The saved login data, or null when nothing is saved.</summary>
    public UserPrefsData ReadUserData()
    {
        string json = PlayerPrefs.GetString(PrefsKey);
        return string.IsNullOrEmpty(json) ? null : JsonMapper.ToObject<UserPrefsData>(json);
    }

    /// <summary>
    /// Saves login data over what is saved: an empty string, ReLoginType.None or null leaves
    /// that part as it was.
    /// </summary>
    public void setUserData(string isCallBack, string openid, string access_token, string headImage, ReLoginType loginType, QQInfoCallBackData QQCallData, UUIDData UUData, PhoneData phoneData, FaceBookData faceBook, string isScuess)
    {
        UserPrefsData user = ReadUserData() ?? new UserPrefsData();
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
