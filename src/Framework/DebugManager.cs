using UnityEngine;

/// <summary>Toasts and logs.</summary>
public static class DebugManager
{
    public enum DEBUG_TYPE
    {
        LOG,
    }

    /// <summary>Shows msg as a toast and logs it.</summary>
    public static void AlertMsg(string msg, bool flag = false)
    {
        Singleton<UIMgr>.Instance.ShowToast(msg);
        Debug.Log("[Toast] " + msg);
    }

    public static void Log(string msg, DEBUG_TYPE type)
    {
        Debug.Log("[" + type + "] " + msg);
    }
}
