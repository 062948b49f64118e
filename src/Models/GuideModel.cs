using System;

/// <summary>The tutorial's state.</summary>
public class GuideModel : Singleton<GuideModel>
{
    public bool showGuide;
    public bool CanClickUI = true;
    public bool EditModeNeedClear;

    public void TitleToHome()
    {
        throw new NotImplementedException("#5");
    }
}
