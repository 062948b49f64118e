using System;
using UnityEngine;

/// <summary>Captures a part of the screen to a file in the sandbox, for the share event.</summary>
public class ScreenCapture
{
    public static ScreenCapture Inst = new ScreenCapture();

    public void GetTexTure(Rect rect, Action done)
    {
        throw new NotImplementedException("#6");
    }

    public string getTexturePath()
    {
        throw new NotImplementedException("#6");
    }
}
