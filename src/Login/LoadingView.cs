using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// On the loading screen: enters a mode, opens its view, closes the login view and puts the loading
/// screen away.
/// </summary>
public class LoadingView : MonoBehaviour
{
    public static LoadingView instance;

    void Awake()
    {
        instance = this;
    }

    public IEnumerator AsynLoadModeAndNewView(ModeType mode, string panelName, Action done)
    {
        yield return null;
        Enter(mode, panelName, true);
        if (done != null)
            done();
    }

    public IEnumerator AsynLoadModeAndNewView(ModeType mode, string panelName, bool isPlayTween)
    {
        yield return null;
        Enter(mode, panelName, isPlayTween);
    }

    private void Enter(ModeType mode, string panelName, bool isPlayTween)
    {
        Singleton<UIMgr>.Instance.CloseUI(UIPanelName.WXLoginView);
        Singleton<UIMgr>.Instance.ShowUI(panelName, null, null, isPlayTween);
        gameObject.SetActive(false);
    }
}
