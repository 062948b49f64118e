using System.Collections.Generic;

/// <summary>A player's battle logs: the defences and the attacks, the latest first.</summary>
public class GC_Log_Msg
{
    public List<DefenseRecordInfo> defends = new List<DefenseRecordInfo>();
    public List<DefenseRecordInfo> attacks = new List<DefenseRecordInfo>();
}
