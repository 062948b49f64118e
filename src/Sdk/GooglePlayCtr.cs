using UnityEngine;

/// <summary>Google Play billing, through the phone's activity (stubs/Android stands in for it).</summary>
public class GooglePlayCtr : MonoSingleton<GooglePlayCtr>
{
    /// <summary>The activity that runs the billing flow; null until InitGooglePayBuilder.</summary>
    public AndroidJavaObject billing;

    public void InitGooglePayBuilder()
    {
        billing = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
    }
}
