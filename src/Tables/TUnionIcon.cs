/// <summary>A guild icon.</summary>
public class TUnionIcon
{
    public int ID;
    public string picturePreset;
}
