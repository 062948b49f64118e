using System;

/// <summary>The WeChat share and the clipboard, through stubs/Android.</summary>
public class WXSdkAndroidConnector
{
    public static WXSdkAndroidConnector instance = new WXSdkAndroidConnector();

    public void WXShareImg(string path, int scene)
    {
        throw new NotImplementedException("#6");
    }

    public static void CopyToClipboard(string text)
    {
        throw new NotImplementedException("#6");
    }
}
