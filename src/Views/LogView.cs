using System;
using System.Collections.Generic;

/// <summary>The battle logs: defences and attacks.</summary>
public class LogView : APanelBase
{
    public static LogView Instance
    {
        get { return Singleton<LogView>.Instance; }
    }
}
