using System;
using UnityEngine;

/// <summary>
/// The start of the game, on the root object "GameManager" of the first scene. It builds what the
/// first scene needs (the build settings, the UI root, the loading screen, the sound player, the
/// test window), shows the login view, and each frame ticks the network, the open panels and the
/// anchors. The settings GAME_BUILD (a BuildType name, Develop by default) and GAME_TEST_UI=1 set
/// the build.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public const string NewAccountKey = "newaccount";

    public bool IsIOS;
    public WXLoading loading;
    private bool isLoadRole;
    private bool wasConnected = true;

    /// <summary>True while the connection to the game server is up.</summary>
    public bool IsConnect
    {
        get { return GameServer.Instance.Connected; }
    }

    void Awake()
    {
        instance = this;
        gameObject.AddComponent<DataManager>();
    }

    void Start()
    {
        BuildMgr build = MonoSingleton<BuildMgr>.Instance;
        string buildType = Environment.GetEnvironmentVariable("GAME_BUILD");
        build.buildType = string.IsNullOrEmpty(buildType) ? BuildType.Develop : (BuildType)Enum.Parse(typeof(BuildType), buildType);
        build.IsShowTestUI = Environment.GetEnvironmentVariable("GAME_TEST_UI") == "1";
        GameObject root = Singleton<UIMgr>.Instance.UIRoot;
        DontDestroyOnLoad(MonoSingleton<SoundPlayer>.Instance);
        GameObject screen = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/LoadingView"));
        screen.name = "LoadingView";
        screen.transform.SetParent(root.transform, false);
        loading = screen.AddComponent<WXLoading>();
        screen.AddComponent<LoadingView>();
        if (build.IsShowTestUI)
        {
            GameObject window = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/ExceptionWindow"));
            window.name = "ExceptionWindow";
            window.transform.SetParent(root.transform, false);
            window.AddComponent<ExceptionWindow>();
        }
        ShowLogin();
    }

    void Update()
    {
        Singleton<NetMsgControl>.Instance.Update();
        Singleton<UIMgr>.Instance.Update();
        if (isLoadRole)
            Singleton<AnchorMgr>.Instance.CheckCurAnchor();
        if (wasConnected && !IsConnect && !DisConnectView.Instance.IsOpen)
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.DisConnectView, p => DisConnectView.Instance.RefreshContent(true));
        wasConnected = IsConnect;
    }

    /// <summary>Back from another app (an ad): an ad that did not end gets its tip.</summary>
    void OnApplicationFocus(bool focus)
    {
        if (focus)
            Singleton<AdsMgr>.Instance.ShowFaliedTips();
    }

    /// <summary>WeChat's answer to a share ("1" sent): the server is told, and the share view and page show it done.</summary>
    void OnWXShare(string result)
    {
        if (result == "1")
            Singleton<NetMsgControl>.Instance.RequestShareDone(() =>
            {
                if (ActiveShareView.Instance.IsOpen)
                    ActiveShareView.Instance.Refresh();
                if (ActiveCenterView.Instance.IsOpen)
                    ActiveCenterView.Instance.RefreshCurOpenPage();
            });
    }

    /// <summary>The login view, whose buttons come once the update check is done.</summary>
    private void ShowLogin()
    {
        loading.gameObject.SetActive(true);
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.WXLoginView);
        loading.DoUpdateFile(0.5);
    }

    /// <summary>Keeps a new account name for a PC registration.</summary>
    public void Register()
    {
        PlayerPrefs.SetString(NewAccountKey, "pc" + new System.Random().Next(10000000, 100000000));
    }

    /// <summary>Back to the login view: every panel closes and the login starts again.</summary>
    public void InitAll()
    {
        foreach (APanelBase panel in Singleton<UIMgr>.Instance.OpenPanels.ToArray())
            panel.CloseUINow();
        isLoadRole = false;
        loading.StopAllCoroutines();
        ShowLogin();
    }

    /// <summary>The role is being loaded: the tables are in, so the device's anchors can be read.</summary>
    public void IsLoadRole()
    {
        Singleton<AnchorMgr>.Instance.Init(SystemInfo.deviceModel);
        isLoadRole = true;
    }

    /// <summary>A guide step over the attack: the guide leads home when the attack is done.</summary>
    public void LoadGuide()
    {
        Singleton<GuideModel>.Instance.TitleToHome();
    }

    /// <summary>Reconnects; in the game the role is fetched again, while loading the loading starts again.</summary>
    public void ShowGameConnect(bool showTips)
    {
        GameServer.Instance.Reconnect();
        LoginServerTest.Instance.HaveNetWork = true;
        Singleton<UIMgr>.Instance.CloseUI(UIPanelName.DisConnectView);
        if (loading.gameObject.activeSelf)
        {
            // Stopping the loading leaves its waiting stages running; they go with it.
            loading.StopAllCoroutines();
            loading.DoLoad();
            return;
        }
        Singleton<NetMsgControl>.Instance.RequestLoadingRole(Singleton<ReLoginMgr>.Instance.GetHeadUrl(), Singleton<ReLoginMgr>.Instance.GetNickName(), IPConnector.GetInstance().CurCountryCode, () =>
        {
            if (showTips)
                DebugManager.AlertMsg(StrUtil.GetText("重新连接成功"), true);
        }, null, true);
    }
}
