using UnityEngine;

/// <summary>A label over a unit: Pos is its object, StateLabel its text.</summary>
public class HeadTag
{
    public GameObject Pos;
    public UILabel StateLabel;

    public static HeadTag Create(Transform owner, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(owner, false);
        go.transform.localPosition = new Vector3(0, 2, 0);
        return new HeadTag { Pos = go, StateLabel = go.AddComponent<UILabel>() };
    }
}
