/// <summary>
/// The two mode kinds, home and attack.
/// </summary>
public enum ModeType
{
    homeMode,
    attackMode,
}
