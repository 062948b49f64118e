using UnityEngine;

/// <summary>Head images: a number is a built-in head, a URL is downloaded.</summary>
public class IconModel : Singleton<IconModel>
{
    /// <summary>Shows a head: a number is one of the built-in heads, anything else a URL to download.</summary>
    public void SetHeadTextrueByUrl(ref UITexture tex, string url, long uid)
    {
        if (tex == null)
            return;
        int head;
        if (int.TryParse(url, out head))
        {
            tex.mainTexture = Resources.Load<Texture>("Texture/head_" + head);
            return;
        }
        UITexture target = tex;
        DataManager.instant.DownLoadHead(url, t => target.mainTexture = t);
    }
}
