using UnityEngine;

/// <summary>A label over a unit: Pos is its object, StateLabel its text.</summary>
public class HeadTag
{
    public GameObject Pos;
    public UILabel StateLabel;
}
