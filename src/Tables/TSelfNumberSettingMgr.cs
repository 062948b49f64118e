using System;
using System.Collections.Generic;

public class TSelfNumberSettingMgr : TableManager<TSelfNumberSetting, TSelfNumberSettingMgr>
{
    public override string FileName
    {
        get { return "TSelfNumberSetting.json"; }
    }

    protected override int IdOf(TSelfNumberSetting row)
    {
        return row.ID;
    }

    /// <summary>The rows of a type, in table order.</summary>
    public List<TSelfNumberSetting> GetAllItemList(int type)
    {
        return new List<TSelfNumberSetting>(Array.FindAll(rows, r => r.type == type));
    }

    /// <summary>The row of a type for a count.</summary>
    public TSelfNumberSetting GetItem(int type, int count)
    {
        return Array.Find(rows, r => r.type == type && r.count == count);
    }
}
