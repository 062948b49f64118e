/*
 * Base for tabs that show a title and a grid of text rows. A subclass supplies Title and Rows, and
 * RefreshContent reads both on every call. It then fills the grid with one InfoLine per string and
 * runs the optional callback last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A tab that lists players (a friend request, a guild member) under a title.</summary>
public abstract class PlayerListPage : AItemBase
{
    private UILabel Label_Title;
    private UIGridGroup<InfoLine> rows;

    protected abstract string Title { get; }

    protected abstract List<string> Rows();

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_Title = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");
        rows = new UIGridGroup<InfoLine>();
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
