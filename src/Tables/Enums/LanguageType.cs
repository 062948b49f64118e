/// <summary>The languages of the text table; each is a column of TLanguage.</summary>
public enum LanguageType
{
    CN,
    EN,
}
