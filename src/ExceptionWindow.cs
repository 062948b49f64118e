/*
 * Shows Unity log output inside an NGUI text list so test builds can read errors on the device.
 * Awake registers the log callback and starts the panel hidden. Messages are added only while
 * BuildMgr.IsShowTestUI is on, and OnDestroy unregisters the callback. A button prints the keys of
 * pending wait messages to the log.
 */
using System.Diagnostics;
using UnityEngine;

public class ExceptionWindow : MonoBehaviour
{
    public UITextList textList;
    public GameObject BtnConnet;
    #region 单列
    private static ExceptionWindow m_instance;
    public static ExceptionWindow instance
    {
        get
        {
            return m_instance;
        }
    }

    public UIPanel panel;
    bool isShow;
    #endregion
    void Awake()
    {
        // The last window to wake becomes the instance returned by the static property.
        m_instance = this;
        Application.RegisterLogCallback(OnDebugCallBackHandler);
        panel = GetComponent<UIPanel>();
        isShow = false;
        // isShow starts false, so this call sets alpha to 0 and flips isShow to true, and the next
        // call makes the panel visible.
        ShowOrHideExceptionWindow();
 
    }

    // Use this for initialization
    void Start () {
        textList = UIUtility.GetComponent<UITextList>(transform,"Area");
        BtnConnet = UIUtility.Control("ConneSprite",gameObject);
        UIUtility.BindClickEvent(BtnConnet,showConnet);
	}

    // Update is called once per frame
    void Update () {
		
	}

    void OnDestroy()
    {
        // Unregistering stops Unity from calling into a window that has been destroyed.
        Application.RegisterLogCallback(null);
    }

    void OnDebugCallBackHandler(string message, string stackTrace, LogType type)
    {
        if (!MonoSingleton<BuildMgr>.Instance.IsShowTestUI) return;
        string strLog = string.Empty;
        string strTrace = string.Empty;
        // Errors and exceptions get red NGUI colour markup plus a second red entry holding the
        // stack text. Warnings are shown in yellow and carry no trace.
        if (type == LogType.Error || type == LogType.Exception)
        {
            strLog = "[FF0000FF]错误：" + message + "[-]";
            strTrace = "[FF0000FF]" + this.getStackTrace(stackTrace) + "[-]";
        }
        else if (type == LogType.Warning)
        {
            strLog = "[FFFF00FF]警告：" + message + "[-]";
        }
        else
        {
            strLog = message;
        }
        AddLog(strLog);
        if (!string.IsNullOrEmpty(strTrace))
        {
            AddLog(strTrace);
        }
    }

    public string getStackTrace(string stackTrace)
    {
        string strStackTrace = string.Empty;
        string strStackTrace2 = string.Empty;
        if (!string.IsNullOrEmpty(stackTrace))
        {
            strStackTrace2 = "出错异常位置：\n" + stackTrace;
        }
        // Skips the four innermost frames of the current call stack and lists type, method and
        // line number for each remaining frame. This list follows the stack text that Unity passed
        // in.
        var st = new StackTrace(4, true);
        var frames = st.GetFrames();
        for (int i = 0; i < frames.Length; i++)
        {
            strStackTrace += "\r\n" + frames[i].GetMethod().DeclaringType.FullName + "：" + frames[i].GetMethod() + ": ==> " + frames[i].GetFileLineNumber();
        }
        return strStackTrace2 + strStackTrace;
    }

    /// <summary>
    /// 显示菊花等待列表
    /// </summary>
    public void showConnet(GameObject go){
        foreach(var item in NetMsgControl.MsgTypeTempDict){
            UnityEngine.Debug.Log("菊花等待消息：" + item.Key);
        }
        if(NetMsgControl.MsgTypeTempDict.Count <= 0){
            UnityEngine.Debug.Log("===菊花等待为空===");
        }
    }
    /// <summary>
    /// 添加日志
    /// </summary>
    /// <param name="text"></param>
    public void AddLog(string text)
    {
        textList.Add(text);
    }
    /// <summary>
    /// 是否显示日志窗口
    /// </summary>
    public void ShowOrHideExceptionWindow()
    {
        if(isShow)
            panel.alpha = 1;
        else
            panel.alpha = 0;
        isShow = !isShow;
    }
}
