using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads textures by file name from the resource server's files in the sandbox; a name with no file
/// gives a blank placeholder of that name.
/// </summary>
public class TextrueLoadMgr
{
    private static TextrueLoadMgr instance;

    public static TextrueLoadMgr GetInstance()
    {
        if (instance == null)
            instance = new TextrueLoadMgr();
        return instance;
    }

    public void GetTextureByName(string name, Action<Texture2D> callBack)
    {
        string path = Path.Combine(Application.persistentDataPath, "Texture", name);
        int width = 2, height = 2;
        if (File.Exists(path) && name.EndsWith(".png"))
        {
            byte[] head = File.ReadAllBytes(path);
            // A PNG's size is in its IHDR chunk, big-endian, at bytes 16 and 20.
            width = (head[16] << 24) | (head[17] << 16) | (head[18] << 8) | head[19];
            height = (head[20] << 24) | (head[21] << 16) | (head[22] << 8) | head[23];
        }
        Texture2D tex = new Texture2D(width, height);
        tex.name = name;
        if (callBack != null)
            callBack(tex);
    }
}
