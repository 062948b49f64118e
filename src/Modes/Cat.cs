using System;

/// <summary>The attacker.</summary>
public class Cat : Units
{
    public bool isInvisible;
    public bool afterIsHide;

    public void CheckMode_Die(int damage)
    {
        throw new NotImplementedException("#11");
    }
}
