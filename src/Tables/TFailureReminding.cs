/// <summary>By totem level: how many guards, and of what level, a defender is expected to have.</summary>
public class TFailureReminding
{
    public int ID;
    public int expectedGuard;
    public int expectedGuardLv;
}
