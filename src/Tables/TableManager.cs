using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// A table read from its JSON file (an array of rows) and kept by row id. Each manager names its
/// file; TableParser fills every manager from the sandbox.
/// </summary>
public abstract class TableManager<TRow, TSelf> : Singleton<TSelf>, ITable where TSelf : class, new()
{
    protected TRow[] rows = new TRow[0];
    protected Dictionary<int, TRow> byId = new Dictionary<int, TRow>();

    public abstract string FileName { get; }

    /// <summary>The id of a row; the key of GetItem.</summary>
    protected abstract int IdOf(TRow row);

    public void Load(string json)
    {
        rows = JsonMapper.ToObject<TRow[]>(json);
        byId.Clear();
        foreach (TRow row in rows)
            byId[IdOf(row)] = row;
    }

    public void Clear()
    {
        rows = new TRow[0];
        byId.Clear();
    }

    public TRow[] GetAllItem()
    {
        return rows;
    }

    /// <summary>The row with this id, or null; with logMissing a missing row is logged.</summary>
    public TRow GetItem(int id, bool logMissing = false)
    {
        TRow row;
        if (byId.TryGetValue(id, out row))
            return row;
        if (logMissing)
            UnityEngine.Debug.LogError(FileName + " has no row " + id);
        return default(TRow);
    }
}

public interface ITable
{
    string FileName { get; }

    void Load(string json);

    void Clear();
}
