using System;
using System.Collections;

/// <summary>Copies what changed on the resource server into the sandbox.</summary>
public class FileHotFix : MonoSingleton<FileHotFix>
{
    public string HotFixFileSize;

    public void Launch(string url, Action<float, int> progress, Action error)
    {
        throw new NotImplementedException("#5");
    }

    public IEnumerator AnalysisFile()
    {
        throw new NotImplementedException("#5");
    }
}
