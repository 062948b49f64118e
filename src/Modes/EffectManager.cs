using System;
using UnityEngine;

/// <summary>Effects under units, by type.</summary>
public class EffectManager
{
    public static EffectManager instant = new EffectManager();

    public void showEffet(EffectType type, Transform parent, int effectType, bool b)
    {
        throw new NotImplementedException("#10");
    }

    public void HideEffect(EffectType type)
    {
        throw new NotImplementedException("#10");
    }
}
