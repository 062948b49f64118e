/*
 * Static helpers for DES string encryption and for calling ad methods on the current Android
 * activity, plus an instance callback that reports an ad's outcome to AdsMgr. Encrypt and Decrypt
 * derive the same 8-byte key from the passphrase, so text encrypted under one passphrase decrypts
 * only under that passphrase.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

public class UnityAdsHelper : MonoBehaviour {

    /// <summary>
    /// Output is the uppercase hex of the DES ciphertext with the default block padding, so its
    /// length is always a multiple of 16 characters. For example, a 5-byte UTF-8 text fills one
    /// 8-byte block and gives 16 hex characters, and an 8-byte text gives 32.
    /// </summary>
    public static string Encrypt(string Text, string sKey)
    {
        DESCryptoServiceProvider Des = new DESCryptoServiceProvider();//实例化加/解密类对象

        Byte[] inputByteArray; //定义字节数组，用来存储要加密的字符串

        inputByteArray = Encoding.UTF8.GetBytes(Text); //将要加密的字符串转换为字节数组

        // First 8 characters of the uppercase MD5 hex of the passphrase; as ASCII they become the
        // 8 bytes DES requires and serve as both key and IV.
        string tmpKey = Md5Hash(sKey).Substring(0, 8);

        Des.Key = ASCIIEncoding.ASCII.GetBytes(tmpKey); //建立加密对象的密钥和偏移量

        Des.IV = ASCIIEncoding.ASCII.GetBytes(tmpKey);

        MemoryStream ms = new MemoryStream();

        CryptoStream cs = new CryptoStream(ms, Des.CreateEncryptor(), CryptoStreamMode.Write);

        cs.Write(inputByteArray, 0, inputByteArray.Length);
        cs.FlushFinalBlock();
        return Bytes2Hex(ms.ToArray()); //转换为十六进制字符串
    }

    public static string Decrypt(string Text, string sKey)
    {
        DESCryptoServiceProvider Des = new DESCryptoServiceProvider();

        // Reads two hex digits per byte in either case; an odd trailing character is ignored.
        int dataLength = Text.Length / 2;
        byte[] inputByteArray = new byte[dataLength];
        for (int i = 0; i < dataLength; i++)
        {
            int charCode = Convert.ToInt32(Text.Substring(i * 2, 2), 16);
            inputByteArray[i] = (byte)charCode;
        }

        string tmpKey = Md5Hash(sKey).Substring(0, 8);

        Des.Key = ASCIIEncoding.ASCII.GetBytes(tmpKey);

        Des.IV = ASCIIEncoding.ASCII.GetBytes(tmpKey);

        MemoryStream ms = new MemoryStream();

        CryptoStream cs = new CryptoStream(ms, Des.CreateDecryptor(), CryptoStreamMode.Write);
        cs.Write(inputByteArray, 0, inputByteArray.Length);

        // FlushFinalBlock removes the padding and can throw a CryptographicException when the
        // passphrase is wrong or the data is not a whole number of blocks.
        cs.FlushFinalBlock();

        return Encoding.UTF8.GetString(ms.ToArray());
    }

    private static string Md5Hash(string input)
    {
        MD5 md5 = new MD5CryptoServiceProvider();
        // Hashes the passphrase's bytes in Encoding.Default, not in UTF-8 as the text uses.
        byte[] bytes = md5.ComputeHash(Encoding.Default.GetBytes(input));
        return Bytes2Hex(bytes);
    }

    private static string Bytes2Hex(byte[] bytes)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < bytes.Length; ++i)
        {
            // X2 gives two uppercase digits per byte; for example, 10 becomes 0A.
            sb.Append(bytes[i].ToString("X2"));
        }
        return sb.ToString();
    }


    /// <summary>
    /// Each ad method fetches the current activity from UnityPlayer and calls a Java method on it
    /// by name, so these names must match methods on the activity.
    /// </summary>
    public static void InitTorchAds(string adsID,bool isDebug,bool isRelease) {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jc != null) {
            jo.Call("InitTorchAds", new object[] { adsID,isDebug,isRelease });
        } else {
            DebugManager.Log("AndroidJavaClass", DebugManager.DEBUG_TYPE.LOG);
        }
    }

    public static void PlayDouYuAds() {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jc != null)
        {
            jo.Call("onPlayAds");
        }
        else
        {
            DebugManager.Log("AndroidJavaClass", DebugManager.DEBUG_TYPE.LOG);
        }
    }

    public static void LoadDouYuAds()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jc != null)
        {
            jo.Call("onLoadAds");
        }
        else
        {
            DebugManager.Log("AndroidJavaClass", DebugManager.DEBUG_TYPE.LOG);
        }
    }

    public static bool IsReadyDouYuAds()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (jc != null)
        {
            // Returns the activity's readiness flag as reported by the Java side.
            return jo.Call<bool>("onAdsIsReady");
        }
        else
        {
            DebugManager.Log("AndroidJavaClass", DebugManager.DEBUG_TYPE.LOG);
            return false;
        }
    }

    /// <summary>
    /// Only the string 1 counts as a finished ad and calls ShowAdFinish; any other string calls
    /// jumpAdFinish.
    /// </summary>
    public void AdsPlayDone(string str) {
        if (str.Equals("1"))
        {
            Debug.Log("斗鱼广告播放完成");
            Singleton<AdsMgr>.Instance.ShowAdFinish();
        }
        else {
            Debug.Log("广告未播放完");
            Singleton<AdsMgr>.Instance.jumpAdFinish();
        }
    }
}
