/// <summary>A common constant; its value string is read per id.</summary>
public class TCommonConstantHoriz
{
    public int ID;
    public string value;
}
