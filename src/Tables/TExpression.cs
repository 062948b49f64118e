/// <summary>An expression a player may leave to a defender.</summary>
public class TExpression
{
    public int id;
    public string picturePreset;
    public string desc;
}
