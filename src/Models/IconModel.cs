using System;

/// <summary>Head images: a number is a built-in head, a URL is downloaded.</summary>
public class IconModel : Singleton<IconModel>
{
    public void SetHeadTextrueByUrl(ref UITexture tex, string url, long uid)
    {
        throw new NotImplementedException("#4");
    }
}
