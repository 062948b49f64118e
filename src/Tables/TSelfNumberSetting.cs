/// <summary>A number setting of the game: of a type (20 map unlock, 31 guard limit, 32 lottery boxes, 33 lottery ticket costs), for a count, its value.</summary>
public class TSelfNumberSetting
{
    public int ID;
    public int type;
    public int count;
    public string consume;
}
