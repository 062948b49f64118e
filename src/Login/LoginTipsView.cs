/*
 * Init finds the content label and binds both buttons to OnClick at once; RefrshContent stores the
 * two callbacks and sets the localized notice. A button press closes the panel and then runs that
 * button's callback.
 */
using System;
using UnityEngine;

/// <summary>The guest login notice: OK goes on as a guest, cancel goes back.</summary>
public class LoginTipsView : APanelBase
{
    private UILabel Label_Content;
    private GameObject Button_Ok;
    private GameObject Button_Cancel;
    private Action okCall;
    private Action cancelCall;

    public LoginTipsView()
    {
        isFilm = true;
    }

    public static LoginTipsView Instance
    {
        get { return Singleton<LoginTipsView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        Label_Content = GetComponent<UILabel>("Label_Content");
        Button_Ok = UIUtility.BindClickEvent(Trans, "Button_Ok", OnClick);
        Button_Cancel = UIUtility.BindClickEvent(Trans, "Button_Cancel", OnClick);
    }

    public void RefrshContent(Action ok, Action cancel)
    {
        okCall = ok;
        cancelCall = cancel;
        UIUtility.Safe_NGUI(ref Label_Content, StrUtil.GetText("游客账号只保存在本设备上，删除游戏后将无法找回，是否继续？"));
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
        Action call = obj.Equals(Button_Ok) ? okCall : obj.Equals(Button_Cancel) ? cancelCall : null;
        // A button with no callback does nothing, leaving the panel open; callbacks are not
        // cleared after use.
        if (call == null)
            return;
        CloseUI();
        call();
    }
}
