/// <summary>A map: its size in squares and its walls ("x_y|...").</summary>
public class TMap
{
    public int ID;
    public int width;
    public int height;
    public string walls;
}
