/// <summary>
/// Loads the daily top-up tiers from TTailyRecharge.json, keyed by each row's ID.
/// </summary>
public class TTailyRechargeManager : TableManager<TTailyRecharge, TTailyRechargeManager>
{
    public override string FileName
    {
        get { return "TTailyRecharge.json"; }
    }

    protected override int IdOf(TTailyRecharge row)
    {
        return row.ID;
    }
}
