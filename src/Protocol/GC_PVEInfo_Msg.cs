/// <summary>The PVE campaign of a type: the last level passed.</summary>
public class GC_PVEInfo_Msg
{
    public int type;
    public int level;
}
