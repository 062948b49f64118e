using System;
using System.Collections.Generic;

/// <summary>Leaving an expression to a defender.</summary>
public class NewRemindView : APanelBase
{
    public static NewRemindView Instance
    {
        get { return Singleton<NewRemindView>.Instance; }
    }

    public Dictionary<int, ExpressionItem> express = new Dictionary<int, ExpressionItem>();
}
