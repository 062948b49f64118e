/*
 * Shows a player menu: RefreshContent keeps the callback, sets the title and fills the grid with
 * one PopupTipsItem per PopupType in the list, hooking each item's onPick to OnPick. A pick closes
 * the panel and then reports the type; a click on alx just closes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The pop-up menu of a player: a title and one button per action; a pick closes it.</summary>
public class PopupTipsView : APanelBase
{
    private UILabel Label_Title;
    private UIGridGroup<PopupTipsItem> itemGroup;
    private Action<PopupType> callBack;

    public PopupTipsView()
    {
        isFilm = true;
    }

    public static PopupTipsView Instance
    {
        get { return Singleton<PopupTipsView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        Label_Title = GetComponent<UILabel>("Label_Title");
        itemGroup = new UIGridGroup<PopupTipsItem>();
        itemGroup.setObj(Control("grid"));
    }

    public void RefreshContent(string title, List<PopupType> list, Action<PopupType> callBack)
    {
        this.callBack = callBack;
        UIUtility.Safe_NGUI(ref Label_Title, title);
        // Every item gets the same handler; the type it reports comes from the item's own type
        // field.
        itemGroup.DefaultRefresh(list, (item, type) => item.onPick = OnPick);
    }

    private void OnPick(PopupType type)
    {
        CloseUI();
        if (callBack != null)
            callBack(type);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (obj.Equals(alx))
            CloseUI();
    }
}

/// <summary>A button of the pop-up menu.</summary>
public class PopupTipsItem : AItemBase
{
    /// <summary>
    /// Text keys for StrUtil.GetText; a PopupType missing here makes Refresh throw
    /// KeyNotFoundException.
    /// </summary>
    private static readonly Dictionary<PopupType, string> Names = new Dictionary<PopupType, string>
    {
        { PopupType.PersonalInfo, "个人信息" },
        { PopupType.UnionInfo, "公会信息" },
        { PopupType.Attack, "攻打" },
        { PopupType.RemoveFriend, "删除好友" },
    };

    public Action<PopupType> onPick;
    private UILabel Label_Name;
    private PopupType type;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_Name = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        // The whole item acts as the button.
        UIUtility.BindClickEvent(m_gameobj, OnClick);
    }

    public override void Refresh<T>(T data)
    {
        // The cast through object lets the generic T become PopupType; data of any other type
        // throws InvalidCastException.
        type = (PopupType)(object)data;
        UIUtility.Safe_NGUI(ref Label_Name, StrUtil.GetText(Names[type]));
    }

    public override void OnClick(GameObject obj)
    {
        if (CanClick() && onPick != null)
            onPick(type);
    }
}
