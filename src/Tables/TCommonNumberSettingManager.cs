/// <summary>
/// Table manager for TCommonNumberSetting rows, loaded from TCommonNumberSetting.json and keyed by
/// each row's ID.
/// </summary>
public class TCommonNumberSettingManager : TableManager<TCommonNumberSetting, TCommonNumberSettingManager>
{
    public override string FileName
    {
        get { return "TCommonNumberSetting.json"; }
    }

    protected override int IdOf(TCommonNumberSetting row)
    {
        return row.ID;
    }
}
