/*
 * Fills a title and text, shows the cancel button only for ButtonLayoutMode.Two and keeps okCall
 * for OK. OK closes and then runs okCall once; cancel closes without a callback.
 */
using System;
using UnityEngine;

/// <summary>A reminder with a title, a text and OK (ButtonLayoutMode.One) or OK and cancel (Two).</summary>
public class ReminderView : APanelBase
{
    public enum ButtonLayoutMode
    {
        One,
        Two,
    }

    private UILabel Label_Title;
    private UILabel Label_Content;
    private GameObject Button_Ok;
    private GameObject Button_Cancel;
    private Action okCall;

    public ReminderView()
    {
        isFilm = true;
    }

    public static ReminderView Instance
    {
        get { return Singleton<ReminderView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        Label_Title = GetComponent<UILabel>("Label_Title");
        Label_Content = GetComponent<UILabel>("Label_Content");
        Button_Ok = Control("Button_Ok");
        Button_Cancel = Control("Button_Cancel");
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Ok, OnClick);
        UIUtility.BindClickEvent(Button_Cancel, OnClick);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Ok);
        UIUtility.RemoveClickEvent(Button_Cancel);
    }

    public void RefreshContent(string title, string content, ButtonLayoutMode mode, Action okCall)
    {
        this.okCall = okCall;
        UIUtility.Safe_NGUI(ref Label_Title, title);
        UIUtility.Safe_NGUI(ref Label_Content, content);
        // Set on every showing because the panel object is shared: a Two showing would otherwise
        // leave cancel visible for a later One.
        Button_Cancel.SetActive(mode == ButtonLayoutMode.Two);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // A click on alx is ignored, so the reminder stays open until a button is pressed.
        if (!CanClick() || obj.Equals(alx))
            return;
        Action call = obj.Equals(Button_Ok) ? okCall : null;
        // Cleared before closing so a later showing never reruns it, and an okCall that opens
        // another reminder keeps that reminder's callback.
        okCall = null;
        CloseUI();
        if (call != null)
            call();
    }
}
