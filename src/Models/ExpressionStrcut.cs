/// <summary>An expression and how often the player has used it.</summary>
public struct ExpressionStrcut
{
    public int expressID;
    public int count;
}
