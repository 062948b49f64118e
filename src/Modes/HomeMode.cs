using System;

/// <summary>The home: the player's buildings and guards as entities.</summary>
public class HomeMode : BaseMode
{
    public static HomeMode instant;

    public Entity GetEntity(long onlyId)
    {
        throw new NotImplementedException("#10");
    }
}
