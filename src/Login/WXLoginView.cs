using System;

/// <summary>The login panel: a button for each login type of the build.</summary>
public class WXLoginView : APanelBase
{
    public static WXLoginView Instance
    {
        get { return Singleton<WXLoginView>.Instance; }
    }

    public void GameLoginIn()
    {
        throw new NotImplementedException("#5");
    }

    public void ShowReName()
    {
        throw new NotImplementedException("#5");
    }
}
