using UnityEngine;

/// <summary>The attacker: it moves a square a turn; a hit ends it.</summary>
public class Cat : Units
{
    public bool isInvisible;
    public bool afterIsHide;
    public bool dead;
    public int damageTaken;

    public void CheckMode_Die(int damage)
    {
        damageTaken = damage;
        dead = true;
        EffectManager.instant.showEffet(EffectType.Die_Cat, transform, 0, true);
    }
}
