/// <summary>A text in each language, by its key.</summary>
public class TLanguage
{
    public int ID;
    public string key;
    public string CN;
    public string EN;
}
