/// <summary>The tutorial's state.</summary>
public class GuideModel : Singleton<GuideModel>
{
    public bool showGuide;
    public bool CanClickUI = true;
    public bool EditModeNeedClear;

    /// <summary>The guide's title is over: the player goes home.</summary>
    public void TitleToHome()
    {
        showGuide = false;
        LoadingView.instance.StartCoroutine(LoadingView.instance.AsynLoadModeAndNewView(ModeType.homeMode, UIPanelName.NewHomeView, false));
    }
}
