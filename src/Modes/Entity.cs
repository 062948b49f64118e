using System;
using UnityEngine;

/// <summary>An element of the home map; a tap opens its menu.</summary>
public class Entity : MonoBehaviour
{
    public ElementDataInfo info;

    public void OnCancleUpgrade()
    {
        throw new NotImplementedException("#10");
    }
}
