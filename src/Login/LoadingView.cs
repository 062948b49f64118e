using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// On the loading screen: enters a mode with its view (the login view closes with the other panels)
/// and puts the loading screen away.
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
        DataManager.instant.TransformMode(mode == ModeType.attackMode ? TransformModeType.ToNormalAttackMode : TransformModeType.ToHomeMode);
        gameObject.SetActive(false);
    }
}
