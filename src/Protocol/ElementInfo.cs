/// <summary>An element as the server sends it: id is its only id, code its table id.</summary>
public class ElementInfo
{
    public int id;
    public int code;
    public int level;
    public int useSkin;
}
