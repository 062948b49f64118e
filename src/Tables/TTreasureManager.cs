/// <summary>
/// Loads TTreasure rows from TTreasure.json, keyed by each row's ID field.
/// </summary>
public class TTreasureManager : TableManager<TTreasure, TTreasureManager>
{
    public override string FileName
    {
        get { return "TTreasure.json"; }
    }

    protected override int IdOf(TTreasure row)
    {
        return row.ID;
    }
}
