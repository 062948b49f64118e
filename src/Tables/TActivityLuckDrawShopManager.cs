/// <summary>
/// Table manager for TActivityLuckDrawShop rows, loaded from TActivityLuckDrawShop.json and keyed
/// by each row's ID.
/// </summary>
public class TActivityLuckDrawShopManager : TableManager<TActivityLuckDrawShop, TActivityLuckDrawShopManager>
{
    public override string FileName
    {
        get { return "TActivityLuckDrawShop.json"; }
    }

    protected override int IdOf(TActivityLuckDrawShop row)
    {
        return row.ID;
    }
}
