/*
 * A popup that shows a title, an optional icon and a list of text lines, one InfoLine per string;
 * callers fill it through RefreshContent.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>A card of a player or a guild: its name, an icon and its lines.</summary>
public class InfoView : APanelBase
{
    private UILabel Label_Title;
    private UISprite Sprite_Icon;
    private UIGridGroup<InfoLine> lines;

    public InfoView()
    {
        isFilm = true;
    }

    public static InfoView Instance
    {
        get { return Singleton<InfoView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        Label_Title = GetComponent<UILabel>("Label_Title");
        Sprite_Icon = GetComponent<UISprite>("Sprite_Icon");
        lines = new UIGridGroup<InfoLine>();
        lines.setObj(Control("grid"));
        UIUtility.BindClickEvent(Control("Button_Close"), OnClick);
    }

    public void RefreshContent(string title, string icon, List<string> text)
    {
        UIUtility.Safe_NGUI(ref Label_Title, title);
        UIUtility.Safe_NGUI(ref Sprite_Icon, icon);
        // A null or empty icon name hides the sprite rather than showing a blank one.
        Sprite_Icon.gameObject.SetActive(!string.IsNullOrEmpty(icon));
        lines.DefaultRefresh(text);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // Only the close button is bound to this handler, so any click here closes the popup.
        CloseUI();
    }
}

/// <summary>A line of text.</summary>
public class InfoLine : AItemBase
{
    private UILabel label;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        label = UIUtility.GetComponent<UILabel>(Trans, "Label");
    }

    public override void Refresh<T>(T data)
    {
        // data goes to the label unchanged; InfoView feeds it strings.
        UIUtility.Safe_NGUI(ref label, data);
    }
}
