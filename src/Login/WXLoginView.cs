using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The login panel: once the update check is done (GameLoginIn) it shows a button for each login
/// type of the build it can run here (PC, phone, guest); a click logs in that way and, on success,
/// the loading starts. ShowReName asks a first-time player for a name.
/// </summary>
public class WXLoginView : APanelBase
{
    private GameObject Buttons;
    private GameObject Button_PC;
    private GameObject Button_Phone;
    private GameObject Button_Guest;
    private GameObject ReName;
    private UIInput input_name;
    private GameObject Button_Name;

    public static WXLoginView Instance
    {
        get { return Singleton<WXLoginView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        Buttons = Control("Buttons");
        Button_PC = UIUtility.BindClickEvent(Buttons.transform, "Button_PC", OnClick);
        Button_Phone = UIUtility.BindClickEvent(Buttons.transform, "Button_Phone", OnClick);
        Button_Guest = UIUtility.BindClickEvent(Buttons.transform, "Button_Guest", OnClick);
        ReName = Control("ReName");
        input_name = UIUtility.GetComponent<UIInput>(ReName.transform, "input_name");
        Button_Name = UIUtility.BindClickEvent(ReName.transform, "Button_Name", OnClick);
    }

    public override void Refresh()
    {
        base.Refresh();
        Buttons.SetActive(false);
        ReName.SetActive(false);
    }

    /// <summary>Shows the login buttons; a world build with no country asks for the region first
    /// (an empty code is a choice: the region 其他).</summary>
    public void GameLoginIn()
    {
        BuildMgr build = MonoSingleton<BuildMgr>.Instance;
        if (build.buildType == BuildType.World && IPConnector.GetInstance().CurCountryCode == null)
        {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.SelectServerView, p => SelectServerView.Instance.RefreshContent(code =>
            {
                IPConnector.GetInstance().CurCountryCode = code;
                build.clear();
                GameLoginIn();
            }));
            return;
        }
        ReLoginMgr.LoginType = Singleton<ReLoginMgr>.Instance.GetLastLoginType();
        List<ReLoginType> types = build.GetLoginTypeList();
        Button_PC.SetActive(types.Contains(ReLoginType.PCLogin));
        Button_Phone.SetActive(types.Contains(ReLoginType.MPhone));
        Button_Guest.SetActive(types.Contains(ReLoginType.UUID));
        Buttons.SetActive(true);
    }

    public void ShowReName()
    {
        Buttons.SetActive(false);
        ReName.SetActive(true);
        input_name.value = string.Empty;
        input_name.defaultText = StrUtil.GetText("请输入名字");
    }

    private void Login(ReLoginType type, LoginBase login)
    {
        ReLoginMgr.LoginType = type;
        login.SendToLogin(state =>
        {
            if (state != CheckState.Succeed)
                return;
            Buttons.SetActive(false);
            // A loading that a refusal stopped leaves its waiting stage running; it goes with it.
            GameManager.instance.loading.StopAllCoroutines();
            GameManager.instance.loading.DoLoad();
        });
    }

    private void SaveName()
    {
        string name = input_name.value.Trim();
        if (name.Length == 0)
        {
            DebugManager.AlertMsg("请输入名字", true);
            return;
        }
        Singleton<ReLoginMgr>.Instance.GetLastLoginType();
        Singleton<ReLoginMgr>.Instance.SaveNickName(name);
        Singleton<NetMsgControl>.Instance.RequestLoadingRole(Singleton<ReLoginMgr>.Instance.GetHeadUrl(), name, IPConnector.GetInstance().CurCountryCode, () =>
        {
            ReName.SetActive(false);
            Singleton<GuideModel>.Instance.TitleToHome();
        }, null, true);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
        if (obj.Equals(Button_PC))
            Login(ReLoginType.PCLogin, new PCLogin());
        else if (obj.Equals(Button_Phone))
            Login(ReLoginType.MPhone, new PhoneLogin());
        else if (obj.Equals(Button_Guest))
            Login(ReLoginType.UUID, new UULogin());
        else if (obj.Equals(Button_Name))
            SaveName();
    }
}
