// Stand-in for the login centre and its SMS service, in-process. Accounts come from the "accounts"
// of the seed file (GAME_SEED, else stubs/GameServer/seed.json). A PC account must be registered;
// a guest (UUID) account is made on its first login, a phone account when its number's code is
// checked. A sent phone code is printed to the console, as if it were a text message. Like the game server, the
// login centre the game starts by itself keeps its accounts between runs (GAME_SERVER_DATA).
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

public class LoginAccount
{
    public string account;
    public string password;
    public int type;
    public long uid;
    public string mobile;
}

public class LoginCenterState
{
    public long nextUid = 100001;
    public List<LoginAccount> accounts = new List<LoginAccount>();
}

public class LoginCenter
{
    private static LoginCenter instance;

    private readonly LoginCenterState state;
    private string stateFile;
    private readonly Dictionary<long, string> tokens = new Dictionary<long, string>();
    private readonly Dictionary<string, string> phoneCodes = new Dictionary<string, string>();
    private readonly Random random = new Random();

    public static LoginCenter Instance
    {
        get
        {
            if (instance == null)
            {
                string file = GameServer.StateFile("login.json");
                Start(File.ReadAllText(File.Exists(file) ? file : Environment.GetEnvironmentVariable("GAME_SEED") ?? GameServer.DefaultSeed));
                instance.stateFile = file;
            }
            return instance;
        }
    }

    public static LoginCenter Start(string seedJson)
    {
        instance = new LoginCenter(JsonMapper.ToObject<LoginCenterState>(seedJson));
        return instance;
    }

    private LoginCenter(LoginCenterState state)
    {
        this.state = state;
    }

    /// <summary>Registers a PC account; an error text, or null.</summary>
    public string Register(string account, string password, string mobile)
    {
        if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password))
            return "账号或密码不能为空";
        if (state.accounts.Exists(a => a.account == account))
            return "账号已存在";
        state.accounts.Add(new LoginAccount { account = account, password = password, type = (int)ReLoginType.PCLogin, uid = state.nextUid++, mobile = mobile });
        Save();
        return null;
    }

    /// <summary>
    /// Logs in; gives the account's uid and a new token, or an error text. Guest accounts are
    /// made on their first login.
    /// </summary>
    public string Login(ReLoginType type, string id, string password, out long uid, out string token)
    {
        uid = 0;
        token = null;
        if (type == ReLoginType.None)
            type = ReLoginType.PCLogin;
        LoginAccount acc = state.accounts.Find(a => a.account == id && a.type == (int)type);
        if (acc == null)
        {
            if (type == ReLoginType.PCLogin || type == ReLoginType.MPhone)
                return "账号不存在";
            acc = new LoginAccount { account = id, password = password, type = (int)type, uid = state.nextUid++ };
            state.accounts.Add(acc);
            Save();
        }
        if (acc.password != password)
            return "密码错误";
        uid = acc.uid;
        token = Guid.NewGuid().ToString("N");
        tokens[uid] = token;
        return null;
    }

    private void Save()
    {
        if (stateFile != null)
            File.WriteAllText(stateFile, JsonMapper.ToJson(state));
    }

    public bool CheckToken(long uid, string token)
    {
        string t;
        return token != null && tokens.TryGetValue(uid, out t) && t == token;
    }

    /// <summary>Sends a six-digit code to a phone: printed here.</summary>
    public void SendPhoneCode(string phone)
    {
        string code = random.Next(100000, 1000000).ToString();
        phoneCodes[phone] = code;
        Console.WriteLine("[SMS] code " + code + " sent to " + phone);
    }

    /// <summary>
    /// Checks the code last sent to a phone. When it is right, the phone's account (made if new)
    /// gets a new password, which is given back for its logins; else null.
    /// </summary>
    public string CheckPhoneCode(string phone, string code)
    {
        string sent;
        if (string.IsNullOrEmpty(code) || !phoneCodes.TryGetValue(phone, out sent) || sent != code)
            return null;
        LoginAccount acc = state.accounts.Find(a => a.account == phone && a.type == (int)ReLoginType.MPhone);
        if (acc == null)
            state.accounts.Add(acc = new LoginAccount { account = phone, type = (int)ReLoginType.MPhone, uid = state.nextUid++ });
        acc.password = Guid.NewGuid().ToString("N");
        Save();
        return acc.password;
    }
}
