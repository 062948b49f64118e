/// <summary>An element as the server sends it: id is its only id, code its table id; upgradeEnd is when its upgrade ends (ms, 0 when idle).</summary>
public class ElementInfo
{
    public int id;
    public int code;
    public int level;
    public int useSkin;
    public long upgradeEnd;
    public bool isVision;
}
