/// <summary>A slot of the lottery wheel as shown; valuables "1" marks a valuable slot.</summary>
public class TActivityLuckDraw
{
    public int ID;
    public string icon;
    public string valuables;
    public string name;
}
