using System;
using UnityEngine;

/// <summary>The login data kept on the device (PlayerPrefs, as JSON).</summary>
public class UtilsTools : Singleton<UtilsTools>
{
    public UserPrefsData ReadUserData()
    {
        throw new NotImplementedException("#5");
    }

    public void setUserData(string isCallBack, string openid, string access_token, string headImage, ReLoginType loginType, QQInfoCallBackData QQCallData, UUIDData UUData, PhoneData phoneData, FaceBookData faceBook, string isScuess)
    {
        throw new NotImplementedException("#5");
    }
}
