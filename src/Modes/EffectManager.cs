using System.Collections.Generic;
using UnityEngine;

/// <summary>Effects by type: one object of each under the unit it shows on.</summary>
public class EffectManager
{
    public static EffectManager instant = new EffectManager();
    private readonly Dictionary<EffectType, GameObject> shown = new Dictionary<EffectType, GameObject>();

    /// <summary>Shows an effect (in variant effectType) under parent.</summary>
    public void showEffet(EffectType type, Transform parent, int effectType, bool b)
    {
        HideEffect(type);
        GameObject go = Object.Instantiate(Resources.Load<GameObject>("Effect/" + type + (effectType > 0 ? effectType.ToString() : "")));
        go.name = type.ToString();
        go.transform.SetParent(parent, false);
        shown[type] = go;
    }

    public void HideEffect(EffectType type)
    {
        GameObject go;
        if (shown.TryGetValue(type, out go) && go != null)
            Object.Destroy(go);
        shown.Remove(type);
    }
}
