using System;

/// <summary>The player's country; the environment variable GAME_COUNTRY sets it.</summary>
public class IPConnector
{
    private static IPConnector instance;

    public string CurCountryCode = Environment.GetEnvironmentVariable("GAME_COUNTRY");

    public static IPConnector GetInstance()
    {
        if (instance == null)
            instance = new IPConnector();
        return instance;
    }
}
