using System;

/// <summary>The client of the login centre (stubs/LoginServer) and of billing.</summary>
public class LoginServerTest
{
    public static LoginServerTest Instance = new LoginServerTest();
    public static string resouceServer;
    public static bool isFirstLogin;
    public bool HaveNetWork = true;

    public void RegistAccountNormal(string account, string password, string mobile, Action ok = null)
    {
        throw new NotImplementedException("#5");
    }

    public void GameLoginCenterServer(ReLoginType type, string id, string pwd, Action ok, Action fail)
    {
        throw new NotImplementedException("#5");
    }

    public void GetPhoneCodeByServer(string phone, Action ok, Action fail)
    {
        throw new NotImplementedException("#5");
    }

    public void EnterGameServer(bool isFirst, Action ok, Action<EmErrorNotice, string> fail)
    {
        throw new NotImplementedException("#5");
    }

    public void Pay(int a, string price, string hints, string productId, string payId, Action ok)
    {
        throw new NotImplementedException("#8");
    }
}
