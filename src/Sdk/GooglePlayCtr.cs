using System;
using UnityEngine;

/// <summary>
/// Google Play billing, through the phone's activity (stubs/Android stands in for it). A purchase's
/// answer comes back as the message OnPayResult to this object: "1" paid, anything else not paid.
/// </summary>
public class GooglePlayCtr : MonoSingleton<GooglePlayCtr>
{
    /// <summary>The activity that runs the billing flow; null until InitGooglePayBuilder.</summary>
    public AndroidJavaObject billing;
    private Action onPaid;

    public void InitGooglePayBuilder()
    {
        billing = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
    }

    /// <summary>Starts the store's purchase of a product; paid runs when the store says it is paid.</summary>
    public void Purchase(string storeId, Action paid)
    {
        if (billing == null)
            InitGooglePayBuilder();
        onPaid = paid;
        billing.Call("launchBillingFlow", storeId, gameObject.name);
    }

    public void OnPayResult(string result)
    {
        Action paid = onPaid;
        onPaid = null;
        if (result == "1" && paid != null)
            paid();
        else
            DebugManager.AlertMsg(StrUtil.GetText("支付未完成"), true);
    }
}
