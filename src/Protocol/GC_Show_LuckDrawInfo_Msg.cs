using System.Collections.Generic;

/// <summary>The lottery: draws made and the boxes claimed.</summary>
public class GC_Show_LuckDrawInfo_Msg
{
    public List<int> ids;
    public int count;
}
