using System;
using UnityEngine;

/// <summary>The start of the game, on the root object "GameManager" of the first scene.</summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    /// <summary>True while the connection to the game server is up.</summary>
    public bool IsConnect
    {
        get { return GameServer.Instance.Connected; }
    }

    public bool IsIOS;

    public void Register()
    {
        throw new NotImplementedException("#5");
    }

    public void ShowGameConnect(bool showTips)
    {
        throw new NotImplementedException("#5");
    }

    public void InitAll()
    {
        throw new NotImplementedException("#5");
    }

    public void IsLoadRole()
    {
        throw new NotImplementedException("#5");
    }

    public void LoadGuide()
    {
        throw new NotImplementedException("#5");
    }
}
