using UnityEngine;

/// <summary>The WeChat share and the clipboard, through the phone's activity (stubs/Android).</summary>
public class WXSdkAndroidConnector
{
    public static WXSdkAndroidConnector instance = new WXSdkAndroidConnector();

    private static AndroidJavaObject Activity()
    {
        return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
    }

    /// <summary>Shares an image file to WeChat (scene 0 a chat, 1 the moments).</summary>
    public void WXShareImg(string path, int scene)
    {
        Activity().Call("WXShareImg", path, scene);
    }

    public static void CopyToClipboard(string text)
    {
        Activity().Call("CopyToClipboard", text);
    }
}
