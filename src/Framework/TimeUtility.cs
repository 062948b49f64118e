using System;
using UnityEngine;

/// <summary>
/// The server clock in milliseconds (the last server time plus the time since it came) and the
/// time formats of the game.
/// </summary>
public static class TimeUtility
{
    private static long lastSrvTime = -1;
    private static float lastSrvRealtime;

    /// <summary>Called with each server time the game hears.</summary>
    public static void SetSrvTime(long ms)
    {
        lastSrvTime = ms;
        lastSrvRealtime = Time.realtimeSinceStartup;
    }

    public static long LastSrvTimeNow()
    {
        if (lastSrvTime < 0)
            SetSrvTime(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
        return lastSrvTime + (long)((Time.realtimeSinceStartup - lastSrvRealtime) * 1000);
    }

    /// <summary>Milliseconds left until endTime.</summary>
    public static long SrvTimeLastToLong(long endTime)
    {
        return endTime - LastSrvTimeNow();
    }

    /// <summary>
    /// A duration in words, largest unit first, with the zero units left out: 90061 seconds is
    /// "1天1小时1分钟1秒". With noSeconds the seconds are left out ("1天1小时1分钟").
    /// </summary>
    public static string SecondIntToDateStr(int seconds, bool noSeconds = false)
    {
        int[] values = { seconds / 86400, seconds % 86400 / 3600, seconds % 3600 / 60, seconds % 60 };
        string[] units = { "天", "小时", "分钟", "秒" };
        string str = string.Empty;
        for (int i = 0; i < values.Length - (noSeconds ? 1 : 0); i++)
            if (values[i] > 0)
                str += values[i] + StrUtil.GetText(units[i]);
        return str.Length > 0 ? str : 0 + StrUtil.GetText(noSeconds ? "分钟" : "秒");
    }

    /// <summary>
    /// A countdown of ms milliseconds as "hh:mm:ss", with "N天 " before it when it is a day or more
    /// and showDays is set; a negative time counts as zero.
    /// </summary>
    public static string TimeToDHMS(int ms, bool showDays)
    {
        return FormatDHMS(ms, showDays);
    }

    /// <summary>The countdown to endTime (ms) as TimeToDHMS shows it, days included.</summary>
    public static string EndTimeToDHMS(long endTime)
    {
        return FormatDHMS(SrvTimeLastToLong(endTime), true);
    }

    /// <summary>The time since `time` (ms) in its largest whole unit: "5分钟".</summary>
    public static string LastTimeToDHMS(long time)
    {
        long seconds = Math.Max(0, (LastSrvTimeNow() - time) / 1000);
        if (seconds >= 86400)
            return seconds / 86400 + StrUtil.GetText("天");
        if (seconds >= 3600)
            return seconds / 3600 + StrUtil.GetText("小时");
        if (seconds >= 60)
            return seconds / 60 + StrUtil.GetText("分钟");
        return seconds + StrUtil.GetText("秒");
    }

    private static string FormatDHMS(long ms, bool showDays)
    {
        long seconds = Math.Max(0, ms / 1000);
        long days = showDays ? seconds / 86400 : 0;
        seconds -= days * 86400;
        string hms = string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
        return days > 0 ? days + StrUtil.GetText("天") + " " + hms : hms;
    }
}
