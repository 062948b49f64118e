/*
 * Runs the game from its start object and checks login and start-up rules. StartGame builds a
 * GameManager root and runs six seconds of frames. The facts then click login buttons and run more
 * frames for loading. Sandbox.Fresh(filled: false) begins with no saved player, and
 * Sandbox.Restart starts the game again over what the previous run kept, which is how remembered
 * logins are checked. The later facts call PhoneLoginView, ReLoginMgr, BuildMgr and the log window
 * directly, without the start-up flow.
 */
using UnityEngine;
using Xunit;

// Start-up and login: the guest path through GameManager, and the rules the flow rests on.
[Collection("engine")]
public class LoginTests
{
    static void StartGame()
    {
        GameObject root = new GameObject("GameManager");
        root.AddComponent<GameManager>();
        root.AddComponent<UnityAdsHelper>();
        Frame.Run(6f);
    }

    // Clicks Button_GetCode and reads the code that the SMS service prints.
    static string GetCode()
    {
        // Console output is swapped for a StringWriter only during the click and restored in
        // finally, even when the click throws. The regex takes the six digits after "code ", or an
        // empty string when none were printed.
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter sms = new System.IO.StringWriter();
        System.Console.SetOut(sms);
        try { Sandbox.Click("Button_GetCode"); }
        finally { System.Console.SetOut(console); }
        return System.Text.RegularExpressions.Regex.Match(sms.ToString(), @"code (\d{6})").Groups[1].Value;
    }

    [Fact]
    public void GuestLoadsFromAnEmptySandboxToTheHomeView()
    {
        Sandbox.Fresh(filled: false);
        StartGame();

        // Button_Ok confirms the guest choice. Loading reaches 100%, and a first login stops at
        // the name input.
        Sandbox.Click("Button_Guest");
        Sandbox.Click("Button_Ok");
        Frame.Run(10f);
        Assert.Equal("100%", GameObject.Find("Label_slider").GetComponent<UILabel>().text);
        Assert.True(LoginServerTest.isFirstLogin);
        Assert.Equal("请输入名字", GameObject.Find("input_name").GetComponent<UIInput>().label.text);

        // A guest who left at the name step is asked again on the next start.
        Sandbox.Restart();
        StartGame();
        Sandbox.Click("Button_Guest");
        Frame.Run(10f);
        Assert.True(GameObject.Find("input_name") != null);

        GameObject.Find("input_name").GetComponent<UIInput>().value = "小猫";
        Sandbox.Click("Button_Name");
        Frame.Run(1f);
        Assert.True(NewHomeView.Instance.IsOpen);
        Assert.Equal("小猫", Singleton<UserModel>.Instance.Name);
        Assert.False(WXLoginView.Instance.IsOpen);

        // The guest keeps its id through the rename.
        UserPrefsData saved = Singleton<UtilsTools>.Instance.ReadUserData();
        Assert.StartsWith("Android", saved.UUData.UUID);
        Assert.Equal("小猫", saved.UUData.nickname);
    }

    [Fact]
    public void PhonePlayerNamedOnTheFirstStartLogsInAgainWithoutTheCode()
    {
        Sandbox.Fresh(filled: false);
        StartGame();
        Sandbox.Click("Button_Phone");
        // The code comes from the SMS output, so the login succeeds with a code that was really
        // sent.
        PhoneLoginView.Instance.Trans.Find("input_phone").GetComponent<UIInput>().value = "13800000020";
        PhoneLoginView.Instance.Trans.Find("input_code").GetComponent<UIInput>().value = GetCode();
        Sandbox.Click("Button_Login");
        Frame.Run(10f);
        // The login centre, not the client, checked the code: the number alone logs in no one.
        bool loggedIn = false;
        // Offering the phone number as both id and token must not log in.
        LoginServerTest.Instance.GameLoginCenterServer(ReLoginType.MPhone, "13800000020", "13800000020", () => loggedIn = true, null);
        Assert.False(loggedIn);
        GameObject.Find("input_name").GetComponent<UIInput>().value = "小猫";
        Sandbox.Click("Button_Name");
        Frame.Run(1f);

        // After the restart, the kept phone login goes straight to home without the phone view.
        Sandbox.Restart();
        StartGame();
        Sandbox.Click("Button_Phone");
        Frame.Run(10f);
        Assert.False(PhoneLoginView.Instance.IsOpen);
        Assert.True(NewHomeView.Instance.IsOpen);
        Assert.Equal("小猫", Singleton<UserModel>.Instance.Name);
    }

    [Fact]
    public void PcPlayersAreRegisteredEachWithAPasswordOfItsOwn()
    {
        string[] passwords = new string[2];
        // Each of two empty starts registers a PC player and keeps its token as playerToken; the
        // two must differ.
        for (int i = 0; i < 2; i++)
        {
            Sandbox.Fresh(filled: false);
            StartGame();
            Sandbox.Click("Button_PC");
            Frame.Run(10f);
            Assert.True(GameObject.Find("input_name") != null);
            passwords[i] = Singleton<UtilsTools>.Instance.ReadUserData().playerToken;
        }
        Assert.NotEqual(passwords[0], passwords[1]);

        // The kept password logs the player in again.
        Sandbox.Restart();
        StartGame();
        Sandbox.Click("Button_PC");
        Frame.Run(10f);
        Assert.Equal("100%", GameObject.Find("Label_slider").GetComponent<UILabel>().text);
    }

    [Fact]
    public void AHotFixThatFailsOnTheWayShowsTheDisconnectView()
    {
        Sandbox.Fresh(filled: false);
        // The resource server is pointed at a copy under persistentDataPath with one table file
        // deleted, so the hot fix fails partway. The finally block restores the static path for
        // the facts that follow.
        string server = LoginServerTest.resouceServer;
        LoginServerTest.resouceServer = System.IO.Path.Combine(Application.persistentDataPath, "res");
        Sandbox.CopyDir(Sandbox.Res, LoginServerTest.resouceServer);
        System.IO.File.Delete(System.IO.Path.Combine(LoginServerTest.resouceServer, "table", "TActivityLuckDrawDrop.json"));
        try
        {
            StartGame();
            Sandbox.Click("Button_Guest");
            Sandbox.Click("Button_Ok");
            Frame.Run(10f);
            Assert.True(DisConnectView.Instance.IsOpen);
        }
        finally
        {
            LoginServerTest.resouceServer = server;
        }
    }

    [Fact]
    public void WorldBuildGoesOnToTheLoginButtonsFromTheRegionOther()
    {
        Sandbox.Fresh(filled: false);
        // The build type comes from the GAME_BUILD variable. Clearing it and the country code in
        // finally keeps the other facts in the shared engine collection off the World build.
        System.Environment.SetEnvironmentVariable("GAME_BUILD", "World");
        try
        {
            StartGame();
            Sandbox.Click("Button_Other");
            Assert.True(GameObject.Find("Button_Guest") != null);
            Assert.Equal("127.0.0.1:7104", MonoSingleton<BuildMgr>.Instance.GetIpByType());
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("GAME_BUILD", null);
            IPConnector.GetInstance().CurCountryCode = null;
        }
    }

    [Fact]
    public void MaintenanceBringsBackTheLoginButtons()
    {
        Sandbox.Fresh(filled: false);
        // With serverState 1, loading stops at 52%. Setting it back to 0 and clicking Guest again
        // reaches the name step.
        GameServer.Instance.State.serverState = 1;
        StartGame();
        Sandbox.Click("Button_Guest");
        Sandbox.Click("Button_Ok");
        Frame.Run(10f);
        Assert.Equal("52%", GameObject.Find("Label_slider").GetComponent<UILabel>().text);

        GameServer.Instance.State.serverState = 0;
        Sandbox.Click("Button_Guest");
        Frame.Run(10f);
        Assert.True(GameObject.Find("input_name") != null);
    }

    [Fact]
    public void ErrorLogsReachTheLogWindow()
    {
        Sandbox.Fresh();
        // The log window is built by hand: an ExceptionWindow with a UITextList child named Area,
        // shown because IsShowTestUI is on. Frame.Step lets it start before anything is logged.
        MonoSingleton<BuildMgr>.Instance.IsShowTestUI = true;
        GameObject window = new GameObject("ExceptionWindow");
        window.AddComponent<UIPanel>();
        new GameObject("Area").AddComponent<UITextList>().transform.SetParent(window.transform);
        window.AddComponent<ExceptionWindow>();
        Frame.Step();

        GameObject button = new GameObject("Button_Guest");
        // Each click passes an empty UUID to OnUUIDCallBack; two clicks must put two error lines
        // in the window.
        UIEventListener.Get(button).onClick = go => new UULogin().OnUUIDCallBack(string.Empty, null);
        Sandbox.Click("Button_Guest");
        Sandbox.Click("Button_Guest");
        Assert.Equal(2, window.GetComponentInChildren<UITextList>().paragraphs.FindAll(p => p.Contains("错误：UUID获取失败")).Count);
    }

    [Fact]
    public void PhoneLoginChecksTheNumberAndTheCode()
    {
        Sandbox.Fresh();
        string phone = null;
        // The callback given to RefreshContent receives the number only after a successful login,
        // so phone stays null while any check fails.
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.PhoneLoginView, p => PhoneLoginView.Instance.RefreshContent(n => phone = n));
        Transform view = PhoneLoginView.Instance.Trans;
        UIInput number = view.Find("input_phone").GetComponent<UIInput>();
        UIInput code = view.Find("input_code").GetComponent<UIInput>();
        Assert.Equal("请输入手机号码", number.label.text);

        // An empty number fails the check. A value starting with 2 is not kept by the input, and 7
        // digits fail the check.
        Assert.False(PhoneLoginView.Instance.CheckPhoneNum());
        number.value = "2";
        Assert.Equal("", number.value);
        number.value = "1380013";
        Assert.False(PhoneLoginView.Instance.CheckPhoneNum());

        number.value = "13800138000";
        string sent = GetCode();
        // A wrong code keeps the callback from running; the code actually sent lets the number
        // through.
        code.value = "000000";
        Sandbox.Click("Button_Login");
        Assert.Null(phone);

        code.value = sent;
        Sandbox.Click("Button_Login");
        Assert.Equal("13800138000", phone);
    }

    [Fact]
    public void ReLoginTakesTheIdAndTokenOfTheLoginType()
    {
        Sandbox.Fresh();
        UtilsTools tools = Singleton<UtilsTools>.Instance;
        // Saves data for every login type at once, with PCLogin as the last type used; the facts
        // below switch ReLoginMgr.LoginType to read each one.
        tools.setUserData(string.Empty, "pc01", "secret", "7", ReLoginType.PCLogin, null, new UUIDData { UUID = "uu", Token = "uu-token" }, new PhoneData { PhoneNum = "13800138000", Token = "ph-token" }, null, string.Empty);
        ReLoginMgr mgr = Singleton<ReLoginMgr>.Instance;
        Assert.Equal(ReLoginType.PCLogin, mgr.GetLastLoginType());

        ReLoginMgr.LoginType = ReLoginType.PCLogin;
        Assert.Equal(("pc01", "secret"), (mgr.GetUID(), mgr.GetToken()));
        // A guest's or a phone's token is its saved one until its id is known, then the id itself.
        ReLoginMgr.LoginType = ReLoginType.UUID;
        Assert.Equal("uu-token", mgr.GetToken());
        Assert.Equal(("uu", "uu"), (mgr.GetUID(), mgr.GetToken()));
        ReLoginMgr.LoginType = ReLoginType.MPhone;
        Assert.Equal("ph-token", mgr.GetToken());
        Assert.Equal(("13800138000", "13800138000"), (mgr.GetUID(), mgr.GetToken()));
        // The head URL comes from the same saved data, whatever the login type.
        Assert.Equal("7", mgr.GetHeadUrl());
    }

    [Fact]
    public void BuildPicksItsServerByBuildTypeAndCountry()
    {
        Sandbox.Fresh();
        BuildMgr build = MonoSingleton<BuildMgr>.Instance;
        // clear() runs after each change so that GetIpByType reads the new build type or country.
        build.UpdateIp(BuildType.Douyu);
        build.clear();
        Assert.Equal("127.0.0.1:7401", build.GetIpByType());

        build.UpdateIp(BuildType.World);
        IPConnector.GetInstance().CurCountryCode = "US";
        build.clear();
        Assert.Equal("127.0.0.1:7202", build.GetIpByType());
        Assert.Equal("/1.0/data/", build.GetDataDirByType());

        // A country with no entry of its own falls back to the server with id 104 in
        // ConfigServerInfo.id_serverDic; the country code is reset afterwards for the facts that
        // follow.
        IPConnector.GetInstance().CurCountryCode = "FR";
        build.clear();
        Assert.Equal(ConfigServerInfo.id_serverDic[104].Server, build.GetIpByType());
        IPConnector.GetInstance().CurCountryCode = null;
    }
}
