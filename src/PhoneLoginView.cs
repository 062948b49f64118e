/*
 * Phone-number login form. The number field is filtered while typing, the get-code button asks the
 * server for a code and starts a cooldown, and the login button checks the code and that the
 * number is still the one the code was sent to. RefreshContent must run before the form is shown,
 * because it clears the inputs, stores the success and cancel callbacks and resets the cooldown.
 * Update turns the cooldown into a countdown on the code button.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System;

public class PhoneLoginView : APanelBase
{
    #region UI Control Component

    private GameObject Button_Login;
    private GameObject Button_exit;
    private GameObject select_num;
    private GameObject Button_GetCode;
    //Input
    private UIInput input_phone;
    private UIInput input_code;

    private UILabel Label_code;
    private UILabel Label_sure;
    private UILabel label_codeTip;
    private UILabel label_phoneTip;


    private UISprite sprite_getCode;

    private string gray = "signIn_grey_color";
    private string normal = "signIn_green_color";

    /// <summary>
    /// The number the last code was sent to; it stays empty until a send succeeds.
    /// </summary>
    private string phoneNumber;
    /// <summary>
    /// Server time at which the resend cooldown ends; 0 means no cooldown is running.
    /// </summary>
    private long leftTime;

    private Action<string> SucceedCall;
    private Action FailedCall;
    private static Action aud;
    #endregion

    public PhoneLoginView()
    {
        isFilm = true;
    }

    public static PhoneLoginView Instance
    {
        get { return Singleton<PhoneLoginView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        Button_Login = Control("Button_Login");
        Button_exit = Control("Button_exit");

        Button_GetCode = Control("Button_GetCode");

        input_phone = this.GetComponent<UIInput>("input_phone");
        input_code = this.GetComponent<UIInput>("input_code");
        Label_code = this.GetComponent<UILabel>("Label_code");
        sprite_getCode = this.GetComponent<UISprite>("sprite_getCode");


        Label_sure = UIUtility.GetComponent<UILabel>(Button_Login.transform, "Label_sure");
        label_codeTip = UIUtility.GetComponent<UILabel>(input_code.transform, "Label");
        label_phoneTip = UIUtility.GetComponent<UILabel>(input_phone.transform, "Label");

        UIUtility.BindClickEvent(Button_Login, OnClick);
        UIUtility.BindClickEvent(Button_exit, OnClick);
        UIUtility.BindClickEvent(Button_GetCode, OnClick);

        //输入手机号码检查
        EventDelegate.Add(input_phone.onChange, () =>
        {
            DeleteSpace(input_phone);
            CheckInputNum();
        });

        EventDelegate.Add(input_code.onChange, () =>
        {
            DeleteSpace(input_code);
        });

    }

    /// <summary>
    /// 删除空格和换行
    /// </summary>
    /// <param name="input"></param>
    private void DeleteSpace(UIInput input)
    {
        if (!string.IsNullOrEmpty(input.value))
        {
            input.value = input.value.Replace("\n", string.Empty);
            input.value = input.value.Replace(" ", string.Empty);
        }
    }

    public void RefreshContent(Action<string> Succeed = null, Action Falied = null)
    {
        input_phone.value = string.Empty;
        input_code.value = string.Empty;
        phoneNumber = string.Empty;

        SucceedCall = Succeed;
        FailedCall = Falied;

        initTime();

       
        RefreshLabel();
    }

    private void initTime()
    {
        leftTime = 0;
        Label_code.text = StrUtil.GetText("发送验证码");
        UIUtility.Safe_NGUI(ref sprite_getCode, normal);
        Label_code.color = Color.white;
    }


    private void CheckInputNum()
    {
        // A single character is accepted only if it is "1", and any longer value is accepted as
        // is. Typing "5" into an empty field clears it, while "1" stays. Only the one-character
        // case is checked, so a longer value pasted in at once passes.
        bool isAccept = input_phone.value.Length == 1 && Regex.IsMatch(input_phone.value, "^1$") || input_phone.value.Length > 1;
        if (isAccept)
        {
        }
        else
        {
            input_phone.value = string.Empty;
        }
    }

    #region 登录

    private void DoPhoneLogin()
    {
        if (!CheckPhoneNum()) return;

        bool isCorrect = LoginServerTest.Instance.CheckPhoneCode(phoneNumber, input_code.value);
        if (!isCorrect)
        {
            DebugManager.AlertMsg("验证码错误，请核对并重新输入。", true);
            return;
        }
        // Blocks getting a code for one number and then editing the field to another number before
        // logging in.
        if (phoneNumber != input_phone.value)
        {
            DebugManager.AlertMsg("电话号码与验证码不匹配", true);
            return;
        }
        if (SucceedCall != null)
            SucceedCall(input_phone.value);

        CloseUI();
    }

    private void OnGetCode()
    {
        // Does nothing while the cooldown runs or while the number is too short.
        if (!CheckPhoneNum() || leftTime >= TimeUtility.LastSrvTimeNow()) return;

        //发送验证码
        LoginServerTest.Instance.GetPhoneCodeByServer(input_phone.value, () =>
        {
            // The cooldown starts only after a successful send. The failure path leaves leftTime
            // and phoneNumber unchanged, so the user can retry at once.
            leftTime = TimeUtility.LastSrvTimeNow() + 60000;
            UIUtility.Safe_NGUI(ref sprite_getCode, gray);
            Label_code.color = Color.gray;
            phoneNumber = input_phone.value;


        }, () => { DebugManager.AlertMsg("手机号码不正确", true); });
    }

    public bool CheckPhoneNum()
    {
        if (string.IsNullOrEmpty(input_phone.value))
        {
            DebugManager.AlertMsg("请输入手机号码", true);
            return false;
        }
        // Only a minimum of 11 characters is enforced; longer input passes.
        if (input_phone.value.Length < 11)
        {
            DebugManager.AlertMsg("所输入的电话号码位数不够", true);
            return false;
        }
        return true;
    }

    public override void Update()
    {
        base.Update();
        if (IsOpen == false) return;

        if (Label_code == null) return;

        // Shows the countdown while the end time is still ahead. Once it passes, initTime runs
        // once and sets leftTime back to 0, so the second branch is not taken again.
        if (leftTime >= TimeUtility.LastSrvTimeNow())
            UIUtility.Safe_NGUI(ref Label_code, TimeUtility.EndTimeToDHMS(leftTime));
        else if (leftTime != 0)
            initTime();
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick()) return;

        if (obj.Equals(Button_Login))
        {
            DoPhoneLogin();
        }
        else if (obj.Equals(Button_exit))
        {
            // Closes first and then reports to the caller; PhoneLogin turns this into a Failed
            // state.
            CloseUI();
            if (FailedCall != null)
                FailedCall();
        }
        else if (obj.Equals(Button_GetCode))
        {
            OnGetCode();
        }
    }
    #endregion

    public override void RefreshLabel()
    {
        base.RefreshLabel();

        UIUtility.Safe_NGUI(ref Label_sure, StrUtil.GetText("登录游戏"));
        input_code.defaultText = StrUtil.GetText("请输入验证码");
        input_phone.defaultText = StrUtil.GetText("请输入手机号码");
    }

}
