using System;
using UnityEngine;

/// <summary>An element of the home map.</summary>
public class Entity : MonoBehaviour
{
    public void OnCancleUpgrade()
    {
        throw new NotImplementedException("#10");
    }
}
