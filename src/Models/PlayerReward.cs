/// <summary>What an attack with a number of stars wins.</summary>
public class PlayerReward
{
    public int cup;
    public int gold;
}
