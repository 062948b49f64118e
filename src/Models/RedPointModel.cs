using System.Collections.Generic;

/// <summary>Red points by type and sub id, asked by the views.</summary>
public class RedPointModel : Singleton<RedPointModel>
{
    private readonly HashSet<long> points = new HashSet<long>();

    private static long Key(RedPointType type, int id)
    {
        return ((long)type << 32) | (uint)id;
    }

    public void AddOrUpDateRedPt(RedPointType type, int id = 0)
    {
        points.Add(Key(type, id));
    }

    public void ReMoveRedPt(RedPointType type, int id = 0)
    {
        points.Remove(Key(type, id));
        // The open activity centre's buttons show it at once.
        if (ActiveCenterView.Instance.IsOpen)
            ActiveCenterView.Instance.RefreshButtonRedPt();
    }

    /// <summary>A red point of the type and sub id; with no sub id, one of any sub id.</summary>
    public bool HaveRedPt(RedPointType type, int id = -1)
    {
        if (id >= 0)
            return points.Contains(Key(type, id));
        foreach (long key in points)
            if (key >> 32 == (long)type)
                return true;
        return false;
    }
}
