using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// On the loading screen: enters a mode with its view (the login view closes with the other panels),
/// puts the loading screen away, and shows the defences since the last login.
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
        // The defences since the last login: the last message left, then the results.
        UserModel user = Singleton<UserModel>.Instance;
        DefenseRecordInfo said = user.BeAttacked.FindLast(r => r.expressId != 0);
        if (said != null)
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.CheckRemind, p => CheckRemind.Instance.Set(said.name, said.expressId));
        if (user.BeAttacked.Count > 0)
            Singleton<UIMgr>.Instance.AddQueuePanel(UIPanelName.NewBeAttackView);
    }
}
