using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A tab that lists players (a friend request, a guild member) under a title.</summary>
public abstract class PlayerListPage : AItemBase
{
    private UILabel Label_Title;
    private UIGridGroup<PlayerRow> rows;

    protected abstract string Title { get; }

    protected abstract List<string> Rows();

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_Title = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");
        rows = new UIGridGroup<PlayerRow>();
        rows.setObj(UIUtility.Control("grid", m_gameobj));
    }

    public virtual void RefreshContent(Action callBack = null)
    {
        UIUtility.Safe_NGUI(ref Label_Title, StrUtil.GetText(Title));
        rows.DefaultRefresh(Rows());
        if (callBack != null)
            callBack();
    }
}

/// <summary>A row of text of a player list.</summary>
public class PlayerRow : AItemBase
{
    private UILabel label;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        label = UIUtility.GetComponent<UILabel>(Trans, "Label");
    }

    public override void Refresh<T>(T data)
    {
        UIUtility.Safe_NGUI(ref label, data);
    }
}
