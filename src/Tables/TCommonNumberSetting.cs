/// <summary>A number setting: of a type (NumsettingType), for a count (a level), what it costs.</summary>
public class TCommonNumberSetting
{
    public int ID;
    public int type;
    public int count;
    public string consume;
}
