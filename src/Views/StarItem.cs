using System;

/// <summary>The stars of a result.</summary>
public class StarItem : AItemBase
{

    public void Refrush(int stars)
    {
        throw new NotImplementedException("#13");
    }
}
