/*
 * Login strategies that share LoginBase: each reads the stored user record and, if it already
 * holds credentials for its type, verifies them with CheckLoginID. Otherwise it gets new ones
 * first: PC login auto-registers an account, phone login opens PhoneLoginView, and guest login
 * asks through LoginTipsView and then builds a UUID from the device id. New credentials are saved
 * with setUserData before verifying. Every path ends by calling the caller's StateCall with
 * Succeed or Failed.
 */
using System;
using UnityEngine;

#region Pc登录
public class PCLogin : LoginBase
{

    public PCLogin() { }

    /// <summary>
    /// With a stored player ID the saved credentials are verified. Otherwise a new account is
    /// registered under the "newaccount" preference with a random password and head icon.
    /// </summary>
    public override void SendToLogin(Action<CheckState> StateCall)
    {
        UserPrefsData user = Singleton<UtilsTools>.Instance.ReadUserData();
        if (user != null && !string.IsNullOrEmpty(user.playerID)) {
            CheckLoginID(user.playerID, user.playerToken, StateCall);
        } else {
            DebugManager.AlertMsg("自动注册帐号...", true);
            GameManager.instance.Register();
            string account = PlayerPrefs.GetString("newaccount");
            // The "N" format gives 32 hex digits with no dashes.
            string password = Guid.NewGuid().ToString("N");
            string mobile = "10000000000";
            System.Random random = new System.Random();
            // Next's upper bound is exclusive, so the icon index is 1 to 52.
            string headIcon = random.Next(1, 53).ToString();
            LoginServerTest.Instance.RegistAccountNormal(account, password, mobile, delegate() {
                // This path reports Succeed as soon as registration returns, with no CheckLoginID
                // round trip. The head icon is saved only afterwards.
                if (StateCall != null)
                    StateCall(CheckState.Succeed);
                Singleton<UtilsTools>.Instance.setUserData(isCallBack: string.Empty, openid: string.Empty, access_token: string.Empty, headImage: headIcon, loginType: ReLoginType.None, QQCallData: null, UUData: null, phoneData: null, faceBook: null, isScuess: string.Empty);
            });
        }
    }
}
#endregion

#region 手机登录
public class PhoneLogin : LoginBase
{
    /// <summary>
    /// Keeps the caller's callback across the phone form, because PhoneCallBack receives only the
    /// number.
    /// </summary>
    Action<CheckState> PhoneStateCall;

    public PhoneLogin() { }
    public override void SendToLogin(Action<CheckState> StateCall)
    {
        UserPrefsData user = Singleton<UtilsTools>.Instance.ReadUserData();
        if (user != null && user.phoneData != null && !string.IsNullOrEmpty(user.phoneData.PhoneNum)) {
            CheckLoginID(user.phoneData.PhoneNum, user.phoneData.Token, StateCall);
            Debug.Log("=================手机登录回调==================");
        } else {
            PhoneStateCall = StateCall;

            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.PhoneLoginView, p =>
            {
                PhoneLoginView.Instance.RefreshContent(PhoneCallBack, () =>
                {
                    StateCall(CheckState.Failed);
                });
            });
        }


    }

    public void PhoneCallBack(string phoneNum)
    {
        Singleton<ReLoginMgr>.Instance.SetPhoneNum(phoneNum);
        PhoneData data = new PhoneData();

        data.PhoneNum = phoneNum;
        // The token is read from LoginServerTest at this moment, after the form has accepted the
        // code.
        data.Token = LoginServerTest.Instance.PhoneToken;
        Singleton<UtilsTools>.Instance.setUserData(isCallBack: string.Empty, openid: string.Empty, access_token: string.Empty, headImage: string.Empty, loginType: ReLoginType.MPhone, QQCallData: null, UUData: null, phoneData: data, faceBook: null, isScuess: string.Empty);

        CheckLoginID(data.PhoneNum, data.Token, PhoneStateCall);
        Debug.Log("===============手机登录回调====================");
    }
}
#endregion

#region 游客登录
public class UULogin : LoginBase
{
    public UULogin() { }
    public override void SendToLogin(Action<CheckState> StateCall)
    {
        UserPrefsData user = Singleton<UtilsTools>.Instance.ReadUserData();
        if (user != null && user.UUData != null && !string.IsNullOrEmpty(user.UUData.UUID)) {
            // Guests use the same string as both ID and password.
            CheckLoginID(user.UUData.UUID, user.UUData.UUID, StateCall);
            Debug.Log("=================游客登录回调==================");
        } else {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.LoginTipsView, p =>
            {
                LoginTipsView.Instance.RefrshContent(() =>
                {
                    UUIDLogin(StateCall);

                }, () =>
                {

                    if (StateCall != null)
                        StateCall(CheckState.Failed);

                });
            });
        }

    }

    public void OnUUIDCallBack(string UUID, Action<CheckState> StateCall)
    {
        if (string.IsNullOrEmpty(UUID)) {
            Debug.LogError("UUID获取失败");
            if (StateCall != null)
                StateCall(CheckState.Failed);
            return;
        }
        Singleton<ReLoginMgr>.Instance.SetUUID(UUID);
        UUIDData data = new UUIDData();
        data.UUID = data.Token = UUID;
        Singleton<UtilsTools>.Instance.setUserData(isCallBack: string.Empty, openid: string.Empty, access_token: string.Empty, headImage: string.Empty, loginType: ReLoginType.UUID, QQCallData: null, UUData: data, phoneData: null, faceBook: null, isScuess: string.Empty);

        CheckLoginID(UUID, UUID, StateCall);
        Debug.Log("=================游客登录回调==================");
    }

    public void UUIDLogin(Action<CheckState> StateCall)
    {
        if (!string.IsNullOrEmpty(SystemInfo.deviceUniqueIdentifier)) {
            string UUID = SystemInfo.deviceUniqueIdentifier;
            UUID = UUID.Replace("-", string.Empty);
            // Keeps the last 15 characters once dashes are removed. A 36-character id with four
            // dashes becomes 32 characters, giving start 17 and length 15. A 10-character id is
            // kept whole.
            int start = UUID.Length - 15 > 0 ? UUID.Length - 15 : 0;
            int length = UUID.Length > 15 ? 15 : UUID.Length;
            UUID = UUID.Substring(start, length);
            UUID = "Android" + UUID;
            OnUUIDCallBack(UUID, StateCall);
        } else
            OnUUIDCallBack(string.Empty, StateCall);

    }


}
#endregion

/// <summary>
/// SendToLogin does nothing here. Subclasses call CheckLoginID once they have an ID and password.
/// </summary>
public class LoginBase
{
    public LoginBase() { }

    public virtual void SendToLogin(Action<CheckState> StateCall)
    {

    }

    ///检查是否可以登录
    protected void CheckLoginID(string ID, string pwd, Action<CheckState> StateCall)
    {
        // isFailed is captured by both callbacks. If the failure callback has already run, a later
        // success callback only shows an alert and does not report Succeed.
        bool isFailed = false;
        
        DebugManager.Log("发起效验登录",DebugManager.DEBUG_TYPE.LOG);
        // The type sent is the static ReLoginMgr.LoginType, so it must be set before this call.
        LoginServerTest.Instance.GameLoginCenterServer(ReLoginMgr.LoginType, ID, pwd, delegate() {
            if (isFailed) {
                DebugManager.AlertMsg("效验登录失败,请重新登录。", true);
            } else
                StateCall(CheckState.Succeed);
        }, delegate() {
            Debug.Log("===效验登录失败===");
            isFailed = true;
            
            StateCall(CheckState.Failed);
        });
    }
}
