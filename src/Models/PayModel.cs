public class PayModel : Singleton<PayModel>
{
    /// <summary>Google Play pays on the world build's Android phones.</summary>
    public bool HavaGooglePay()
    {
        return MonoSingleton<BuildMgr>.Instance.buildType == BuildType.World && !GameManager.instance.IsIOS;
    }
}
