/*
 * Loads the language table from TLanguage.json and turns it into a key-to-text map for the build's
 * default language, reading that language's column by name through reflection.
 */
using System.Collections.Generic;

public class TLanguageManager : TableManager<TLanguage, TLanguageManager>
{
    public override string FileName
    {
        get { return "TLanguage.json"; }
    }

    protected override int IdOf(TLanguage row)
    {
        return row.ID;
    }

    /// <summary>Each key's text in the build's language; keys with no text there are left out.</summary>
    public Dictionary<string, string> GetTexts()
    {
        string column = MonoSingleton<BuildMgr>.Instance.GetDefaultLanguage().ToString();
        // The language's name must match a TLanguage field; if none does, field stays null and the
        // result is empty.
        System.Reflection.FieldInfo field = typeof(TLanguage).GetField(column);
        Dictionary<string, string> texts = new Dictionary<string, string>();
        foreach (TLanguage row in rows)
        {
            string text = field == null ? null : (string)field.GetValue(row);
            if (!string.IsNullOrEmpty(text))
                texts[row.key] = text;
        }
        return texts;
    }
}
