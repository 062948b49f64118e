using System;

public static class CityInterface
{
    /// <summary>The remark of a result by its stars (0 to 3).</summary>
    public static string GetStarRemark(int stars)
    {
        string[] remarks = { "失败", "不错", "很棒", "完美" };
        return StrUtil.GetText(remarks[Math.Max(0, Math.Min(stars, 3))]);
    }

    /// <summary>The cost of a number setting type at a level (the row with the highest count not above it).</summary>
    public static int GetNumberSettingValue(NumsettingType type, int level)
    {
        TCommonNumberSetting best = null;
        foreach (TCommonNumberSetting row in Singleton<TCommonNumberSettingManager>.Instance.GetAllItem())
            if (row.type == (int)type && row.count <= level && (best == null || row.count > best.count))
                best = row;
        return best == null ? 0 : Convert.ToInt32(best.consume);
    }
}
