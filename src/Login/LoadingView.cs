using System;
using System.Collections;
using UnityEngine;

/// <summary>Enters a mode and opens its view.</summary>
public class LoadingView : MonoBehaviour
{
    public static LoadingView instance;

    public IEnumerator AsynLoadModeAndNewView(ModeType mode, string panelName, Action done)
    {
        throw new NotImplementedException("#5");
    }

    public IEnumerator AsynLoadModeAndNewView(ModeType mode, string panelName, bool x)
    {
        throw new NotImplementedException("#5");
    }
}
