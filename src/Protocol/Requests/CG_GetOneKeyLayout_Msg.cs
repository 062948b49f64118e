using System.Collections.Generic;

/// <summary>The request of NetMsgControl.RequestGetOneKeyLayout.</summary>
public class CG_GetOneKeyLayout_Msg
{
    public int mapId;
    public List<int> ids;
}
