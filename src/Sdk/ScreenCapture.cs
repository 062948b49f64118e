using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Captures a part of the screen to an image file in the sandbox, for the share event. Nothing is
/// drawn here, so the image is a blank one of the rect's size (a 24-bit BMP).
/// </summary>
public class ScreenCapture
{
    public static ScreenCapture Inst = new ScreenCapture();

    public void GetTexTure(Rect rect, Action done)
    {
        int w = Math.Max(1, (int)rect.width), h = Math.Max(1, (int)rect.height);
        int row = (w * 3 + 3) & ~3;
        byte[] bmp = new byte[54 + row * h];
        bmp[0] = (byte)'B';
        bmp[1] = (byte)'M';
        BitConverter.GetBytes(bmp.Length).CopyTo(bmp, 2);
        BitConverter.GetBytes(54).CopyTo(bmp, 10);
        BitConverter.GetBytes(40).CopyTo(bmp, 14);
        BitConverter.GetBytes(w).CopyTo(bmp, 18);
        BitConverter.GetBytes(h).CopyTo(bmp, 22);
        BitConverter.GetBytes((short)1).CopyTo(bmp, 26);
        BitConverter.GetBytes((short)24).CopyTo(bmp, 28);
        BitConverter.GetBytes(row * h).CopyTo(bmp, 34);
        File.WriteAllBytes(getTexturePath(), bmp);
        if (done != null)
            done();
    }

    public string getTexturePath()
    {
        return Path.Combine(Application.persistentDataPath, "share.bmp");
    }
}
