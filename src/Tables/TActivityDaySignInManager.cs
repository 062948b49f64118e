/// <summary>
/// Table manager for TActivityDaySignIn rows, loaded from TActivityDaySignIn.json, keyed by ID.
/// </summary>
public class TActivityDaySignInManager : TableManager<TActivityDaySignIn, TActivityDaySignInManager>
{
    public override string FileName
    {
        get { return "TActivityDaySignIn.json"; }
    }

    protected override int IdOf(TActivityDaySignIn row)
    {
        return row.ID;
    }
}
