using UnityEngine;

/// <summary>A unit on the board (cat, guard, item or map piece).</summary>
public class Units : MonoBehaviour
{
    public HeadTag LevelTag;
}
