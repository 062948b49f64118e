using System;

/// <summary>A reminder with a title, a text and one or two buttons.</summary>
public class ReminderView : APanelBase
{
    public enum ButtonLayoutMode
    {
        One,
        Two,
    }

    public static ReminderView Instance
    {
        get { return Singleton<ReminderView>.Instance; }
    }

    public void RefreshContent(string title, string content, ButtonLayoutMode mode, Action okCall)
    {
        throw new NotImplementedException("#3");
    }
}
