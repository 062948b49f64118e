/*
 * Finds every table manager in the assembly by reflection, then fills or empties them all, and
 * keeps StrUtil's text lookup in step with the language table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads every table from the sandbox (the files FileHotFix copied from the resource server), one
/// table a frame, and drops them again.
/// </summary>
public static class TableParser
{
    public const string Folder = "table";

    private static List<ITable> Tables()
    {
        List<ITable> tables = new List<ITable>();
        foreach (Type t in typeof(TableParser).Assembly.GetTypes())
        {
            // Only concrete, non-generic ITable types count; each is fetched through its
            // Singleton<T>.Instance, so loading and clearing act on the same shared managers.
            if (t.IsAbstract || t.IsGenericType || !typeof(ITable).IsAssignableFrom(t))
                continue;
            Type singleton = typeof(Singleton<>).MakeGenericType(t);
            tables.Add((ITable)singleton.GetProperty("Instance").GetValue(null));
        }
        return tables;
    }

    public static IEnumerator LoadAllTableBySandBox()
    {
        string dir = Path.Combine(Application.persistentDataPath, Folder);
        foreach (ITable table in Tables())
        {
            string file = Path.Combine(dir, table.FileName);
            if (File.Exists(file))
                table.Load(File.ReadAllText(file));
            else
                Debug.LogWarning("Table file missing: " + file);
            // Yields after each table so loading spreads over frames; a missing file only logs,
            // and that table keeps whatever it held.
            yield return null;
        }
        // Texts are set after the loop, once the language table has been loaded.
        StrUtil.SetTexts(Singleton<TLanguageManager>.Instance.GetTexts());
    }

    public static void ClearTabel()
    {
        foreach (ITable table in Tables())
            table.Clear();
        StrUtil.SetTexts(null);
    }
}
