using System;

/// <summary>The guest login notice, with OK and cancel.</summary>
public class LoginTipsView : APanelBase
{
    public static LoginTipsView Instance
    {
        get { return Singleton<LoginTipsView>.Instance; }
    }

    public void RefrshContent(Action ok, Action cancel)
    {
        throw new NotImplementedException("#5");
    }
}
