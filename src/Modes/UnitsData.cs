/// <summary>A unit's state: square, direction, type, level and skin.</summary>
public class UnitsData
{
    public int x;
    public int y;
    public int direction;
    public int type;
    public int level;
    public int isUpdate;
    public int isRest;
    public long onlyId;
    public int useSkin;
    public bool IsVision;

    /// <summary>
    /// Sets every field at once; each parameter fills the field of the same name.
    /// </summary>
    public void Init(int x, int y, int direction, int type, int level, int isUpdate, int isRest, long onlyId, int useSkin, bool isVision)
    {
        this.x = x;
        this.y = y;
        this.direction = direction;
        this.type = type;
        this.level = level;
        this.isUpdate = isUpdate;
        this.isRest = isRest;
        this.onlyId = onlyId;
        this.useSkin = useSkin;
        IsVision = isVision;
    }

    /// <summary>
    /// MemberwiseClone copies all fields, which are all value types, so the copy shares no state
    /// with the original.
    /// </summary>
    public UnitsData Clone()
    {
        return (UnitsData)MemberwiseClone();
    }
}
