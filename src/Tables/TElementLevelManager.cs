/*
 * Loads TElementLevel rows from TElementLevel.json keyed by ID; GetLevel instead scans all rows
 * for an element and level pair, returning the first match or null.
 */
using System;

public class TElementLevelManager : TableManager<TElementLevel, TElementLevelManager>
{
    public override string FileName
    {
        get { return "TElementLevel.json"; }
    }

    protected override int IdOf(TElementLevel row)
    {
        return row.ID;
    }

    public TElementLevel GetLevel(int element, int level)
    {
        return Array.Find(rows, r => r.element == element && r.level == level);
    }
}
