/*
 * Both forms start in Open, which shows the NewTipView panel through UIMgr, stores the button
 * callbacks and fills the texts; each ShowTip form then sets the cost row's visibility itself.
 * Init finds the labels and buttons, and AddEventListener routes all three buttons to OnClick.
 * OnClick picks the callbacks for the pressed button, empties every stored callback, closes the
 * panel and only then runs them, cancel's callback before the close callback.
 */
using System;
using UnityEngine;

/// <summary>
/// The confirm dialog (OK and cancel) and the lack-of-resource dialog, which also shows what the
/// OK costs. Each ShowTip opens it; the callback of the button pressed runs after it closes.
/// </summary>
public class NewTipView : APanelBase
{
    private UILabel Label_Title;
    private UILabel Label_Content;
    private UILabel Label_Ok;
    private UILabel Label_Cancel;
    private UILabel Label_Cost;
    private UISprite Sprite_Cost;
    private GameObject Cost;
    private GameObject Button_Ok;
    private GameObject Button_Cancel;
    private GameObject Button_Close;
    /// <summary>
    /// Callbacks of the current showing; OnClick clears all three on every accepted click, so each
    /// fires at most once.
    /// </summary>
    private Action okCall;
    private Action cancelCall;
    private Action closeCall;

    public NewTipView()
    {
        isFilm = true;
    }

    public static NewTipView Instance
    {
        get { return Singleton<NewTipView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        Label_Title = GetComponent<UILabel>("Label_Title");
        Label_Content = GetComponent<UILabel>("Label_Content");
        Label_Ok = GetComponent<UILabel>("Label_Ok");
        Label_Cancel = GetComponent<UILabel>("Label_Cancel");
        Cost = Control("Cost");
        Label_Cost = UIUtility.GetComponent<UILabel>(Cost.transform, "Label_Cost");
        Sprite_Cost = UIUtility.GetComponent<UISprite>(Cost.transform, "Sprite_Cost");
        Button_Ok = Control("Button_Ok");
        Button_Cancel = Control("Button_Cancel");
        Button_Close = Control("Button_Close");
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Ok, OnClick);
        UIUtility.BindClickEvent(Button_Cancel, OnClick);
        UIUtility.BindClickEvent(Button_Close, OnClick);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Ok);
        UIUtility.RemoveClickEvent(Button_Cancel);
        UIUtility.RemoveClickEvent(Button_Close);
    }

    public void ShowTip(TipType type, string title, string content, Action ok = null, Action cancel = null, string okText = null, string cancelText = null)
    {
        // Hides the cost row a lack-of-resource showing may have turned on; a null okText or
        // cancelText falls back to the default localized button text.
        Open(title, content, ok, cancel, okText, cancelText);
        Cost.SetActive(false);
    }

    /// <summary>The lack-of-resource form: OK costs num of the resource type resType.</summary>
    public void ShowTip(TipType type, string title, string content, Action ok, Action cancel, int resType, int num)
    {
        Open(title, content, ok, cancel, null, null);
        Cost.SetActive(true);
        UIUtility.Safe_NGUI(ref Sprite_Cost, GameConst.Currency.getIconNameByType(resType, 0));
        UIUtility.Safe_NGUI(ref Label_Cost, num);
    }

    /// <summary>Runs call when the dialog is closed other than by OK: cancel, its close button or its mask.</summary>
    public void CloseBtnEvent(Action call)
    {
        // Open does not clear this, so it may be set before or after ShowTip; an OK click discards
        // it without running it.
        closeCall = call;
    }

    private void Open(string title, string content, Action ok, Action cancel, string okText, string cancelText)
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewTipView);
        okCall = ok;
        cancelCall = cancel;
        UIUtility.Safe_NGUI(ref Label_Title, title);
        UIUtility.Safe_NGUI(ref Label_Content, content);
        UIUtility.Safe_NGUI(ref Label_Ok, okText ?? StrUtil.GetText("确定"));
        UIUtility.Safe_NGUI(ref Label_Cancel, cancelText ?? StrUtil.GetText("取消"));
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // A click that CanClick refuses leaves the dialog open and its callbacks in place.
        if (!CanClick())
            return;
        bool ok = obj.Equals(Button_Ok);
        // For OK, call is okCall and close is null; for cancel, cancelCall and closeCall; for the
        // close button, null and closeCall.
        Action call = ok ? okCall : obj.Equals(Button_Cancel) ? cancelCall : null;
        Action close = ok ? null : closeCall;
        // Clearing before the callbacks run lets a callback open a new tip whose callbacks are
        // then not wiped.
        okCall = null;
        cancelCall = null;
        closeCall = null;
        CloseUI();
        if (call != null)
            call();
        if (close != null)
            close();
    }
}
