/// <summary>An element at a level: its store and speed, hit points, damage and damage per step, and what the upgrade to it costs (gold) and takes (seconds).</summary>
public class TElementLevel
{
    public int ID;
    public int element;
    public int level;
    public int capacity;
    public int speed;
    public int hp;
    public int damage;
    public int stepDamage;
    public int upgradeCost;
    public int upgradeTime;
}
