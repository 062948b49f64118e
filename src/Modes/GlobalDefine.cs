using UnityEngine;

/// <summary>
/// Shared constants; frozenColor is light blue with full alpha.
/// </summary>
public static class GlobalDefine
{
    public static readonly Color frozenColor = new Color(0.5f, 0.8f, 1f);
}
