using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The client of the login centre (stubs/LoginServer) and of the entry to the game server. The
/// resource server's address is the setting GAME_RES (a folder, or a file:// URL, of the res/
/// files); it defaults to the res/ folder beside the program.
/// </summary>
public class LoginServerTest
{
    public static LoginServerTest Instance = new LoginServerTest();
    public static string resouceServer = Environment.GetEnvironmentVariable("GAME_RES") ?? Path.Combine(AppContext.BaseDirectory, "res");
    public static bool isFirstLogin;
    public bool HaveNetWork = true;

    private long uid;
    private string token;

    /// <summary>Registers a PC account, keeps it on the device and logs it in.</summary>
    public void RegistAccountNormal(string account, string password, string mobile, Action ok = null)
    {
        string error = LoginCenter.Instance.Register(account, password, mobile);
        if (error != null)
        {
            DebugManager.AlertMsg(error, true);
            return;
        }
        Singleton<UtilsTools>.Instance.setUserData(isCallBack: string.Empty, openid: account, access_token: password, headImage: string.Empty, loginType: ReLoginType.PCLogin, QQCallData: null, UUData: null, phoneData: null, faceBook: null, isScuess: string.Empty);
        GameLoginCenterServer(ReLoginType.PCLogin, account, password, ok, null);
    }

    /// <summary>Checks an account with the login centre; on success the game server can be entered.</summary>
    public void GameLoginCenterServer(ReLoginType type, string id, string pwd, Action ok, Action fail)
    {
        string error = LoginCenter.Instance.Login(type, id, pwd, out uid, out token);
        if (error != null)
        {
            DebugManager.AlertMsg(error, true);
            if (fail != null)
                fail();
            return;
        }
        if (ok != null)
            ok();
    }

    /// <summary>The password the login centre gave the phone whose code it last accepted.</summary>
    public string PhoneToken;

    /// <summary>Has the SMS service send a code to an 11-digit number.</summary>
    public void GetPhoneCodeByServer(string phone, Action ok, Action fail)
    {
        if (!Regex.IsMatch(phone ?? string.Empty, "^1[0-9]{10}$"))
        {
            if (fail != null)
                fail();
            return;
        }
        LoginCenter.Instance.SendPhoneCode(phone);
        if (ok != null)
            ok();
    }

    /// <summary>Has the login centre check the code sent to a phone; true when it is right.</summary>
    public bool CheckPhoneCode(string phone, string code)
    {
        PhoneToken = LoginCenter.Instance.CheckPhoneCode(phone, code);
        return PhoneToken != null;
    }

    /// <summary>Enters the game server with the account the login centre accepted.</summary>
    public void EnterGameServer(bool isFirst, Action ok, Action<EmErrorNotice, string> fail)
    {
        bool isNew = false;
        string text = null;
        EmErrorNotice? notice = LoginCenter.Instance.CheckToken(uid, token) ? GameServer.Instance.Enter(uid, out isNew, out text) : 0;
        if (notice != null)
        {
            // The login buttons come back, so that the player can try again.
            WXLoginView.Instance.GameLoginIn();
            fail(notice.Value, text);
            return;
        }
        isFirstLogin = isNew;
        Singleton<GuideModel>.Instance.showGuide = isNew;
        ok();
    }

    /// <summary>
    /// Buys a product through the store: when the store says it is paid, the game server is told
    /// (kind 1 a treasure pack, 2 a daily top-up tier, 3 the skin pack) and ok runs with its answer.
    /// </summary>
    public void Pay(int kind, string price, string hints, string productId, string payId, Action ok)
    {
        MonoSingleton<GooglePlayCtr>.Instance.Purchase(payId, () => Singleton<NetMsgControl>.Instance.RequestRecharge(kind, productId, ok));
    }
}
