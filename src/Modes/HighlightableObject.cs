using UnityEngine;

/// <summary>The highlight of a unit; it shows while enabled.</summary>
public class HighlightableObject : MonoBehaviour
{
}
