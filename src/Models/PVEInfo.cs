/// <summary>
/// A PVE entry held as two integers, type and level.
/// </summary>
public class PVEInfo
{
    public int type;
    public int level;
}
