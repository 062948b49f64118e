/// <summary>The four directions of the board.</summary>
public enum WorldDiretion
{
    up = 0,
    right = 1,
    down = 2,
    left = 3,
}
