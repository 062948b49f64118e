using System.Collections.Generic;

/// <summary>
/// The current language's texts. A key the language table lacks is its own text; arguments are
/// formatted in like string.Format.
/// </summary>
public static class StrUtil
{
    private static Dictionary<string, string> texts = new Dictionary<string, string>();

    public static void SetTexts(Dictionary<string, string> table)
    {
        texts = table ?? new Dictionary<string, string>();
    }

    public static string GetText(string key, params object[] args)
    {
        string text;
        if (key == null || !texts.TryGetValue(key, out text))
            text = key;
        if (args == null || args.Length == 0)
            return text;
        return string.Format(text, args);
    }
}
