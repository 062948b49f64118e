using System;
using System.Collections.Generic;

/// <summary>The guild log tab; seeing it clears the log's red point.</summary>
public class UnionLogPage : PlayerListPage
{
    protected override string Title
    {
        get { return "公会日志"; }
    }

    protected override List<string> Rows()
    {
        return Singleton<UnionModel>.Instance.MyUnion.logs.ConvertAll(l => StrUtil.GetText("{0}: {1}", l.name, l.content));
    }

    public override void RefreshContent(Action callBack = null)
    {
        CheckUnionRedPt();
        base.RefreshContent(callBack);
    }

    /// <summary>The log on show counts as seen.</summary>
    public void CheckUnionRedPt()
    {
        Singleton<UnionModel>.Instance.SeenLogs = Singleton<UnionModel>.Instance.MyUnion.logs.Count;
    }
}
