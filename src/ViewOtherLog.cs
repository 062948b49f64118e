/*
 * Panel where the user types a numeric UID. Confirming requests that UID's test log and, once the
 * reply arrives, opens the TestOtherLogs panel. The parsed UID stays in the static otherUID for
 * other code to read.
 */
using UnityEngine;

public class ViewOtherLog : APanelBase
{
    GameObject enter;

    GameObject close;
    public static long otherUID;

    UIInput value;
    public ViewOtherLog()
    {
        this.isFilm = true;
    }
    public static ViewOtherLog Instance
    {
        get
        {
            return Singleton<ViewOtherLog>.Instance;
        }
    }
    public override void Init()
    {
        base.Init();
        enter = UIUtility.BindClickEvent(Trans, "Button_Yes", OnClick);
        close = UIUtility.BindClickEvent(Trans, "Button_Close", OnClick);
        value = UIUtility.GetComponent<UIInput>(Trans, "Input_Self");
    }
    /// <summary>
    /// Always plays the opening tween, whatever isPlayTween holds.
    /// </summary>
    public override void ShowUI(string uiName, bool isPlayTween = true)
    {
        base.ShowUI(uiName, true);
    }
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (obj.Equals(close))
        {
            CloseUI();
            return;
        }
        // Non-numeric or empty input sends nothing and keeps the panel open, but TryParse still
        // sets otherUID to 0.
        if (!long.TryParse(value.value, out otherUID))
            return;
        Singleton<NetMsgControl>.Instance.RequestTestLog(otherUID, 1, delegate {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.TestOtherLogs,null,null, true, false);
        });
    }
}
