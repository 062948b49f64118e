using UnityEngine;

/// <summary>
/// A two-state button look: value true shows the objects of onObjs and hides those of offObjs, and
/// false the other way round.
/// </summary>
public class UIActiveObj : MonoBehaviour
{
    public GameObject[] onObjs = new GameObject[0];
    public GameObject[] offObjs = new GameObject[0];
    private bool mValue;

    public bool value
    {
        get { return mValue; }
        set
        {
            mValue = value;
            foreach (GameObject go in onObjs)
                go.SetActive(value);
            foreach (GameObject go in offObjs)
                go.SetActive(!value);
        }
    }
}
