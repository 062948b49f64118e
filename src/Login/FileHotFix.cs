using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// The hot fix: reads the resource server's file list (filelist.txt, a line "path size md5" per
/// file), copies into the sandbox each file whose copy there differs, one a frame, reporting the
/// share done and the bytes of each file; then AnalysisFile checks the copies against the list.
/// </summary>
public class FileHotFix : MonoSingleton<FileHotFix>
{
    public const string ListName = "filelist.txt";

    public string HotFixFileSize;
    private List<string[]> entries = new List<string[]>();

    private static string Local(string url)
    {
        return url.StartsWith("file://") ? new Uri(url).LocalPath : url;
    }

    public static string Md5(string file)
    {
        using (MD5 md5 = MD5.Create())
            return BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(file))).Replace("-", string.Empty).ToLowerInvariant();
    }

    public void Launch(string url, Action<float, int> progress, Action error)
    {
        string server = Local(url);
        string list = Path.Combine(server, ListName);
        if (!File.Exists(list))
        {
            error();
            return;
        }
        entries = new List<string[]>();
        List<string[]> changed = new List<string[]>();
        int total = 0;
        foreach (string line in File.ReadAllLines(list))
        {
            string[] e = line.Split(' ');
            if (e.Length < 3)
                continue;
            entries.Add(e);
            string local = Path.Combine(Application.persistentDataPath, e[0]);
            if (!File.Exists(local) || Md5(local) != e[2])
            {
                changed.Add(e);
                total += int.Parse(e[1]);
            }
        }
        HotFixFileSize = FileService.CountSize(total);
        StartCoroutine(Copy(server, changed, progress, error));
    }

    private IEnumerator Copy(string server, List<string[]> changed, Action<float, int> progress, Action error)
    {
        for (int i = 0; i < changed.Count; i++)
        {
            string from = Path.Combine(server, changed[i][0]);
            if (!File.Exists(from))
            {
                error();
                yield break;
            }
            string to = Path.Combine(Application.persistentDataPath, changed[i][0]);
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(from, to, true);
            progress((i + 1f) / (changed.Count + 1), (int)new FileInfo(to).Length);
            yield return null;
        }
        progress(1f, 0);
    }

    /// <summary>Checks each listed file of the sandbox against the list; a copy that differs is logged.</summary>
    public IEnumerator AnalysisFile()
    {
        foreach (string[] e in entries)
        {
            string local = Path.Combine(Application.persistentDataPath, e[0]);
            if (!File.Exists(local) || Md5(local) != e[2])
                Debug.LogError("Hot fix file differs from the list: " + e[0]);
            yield return null;
        }
    }
}
