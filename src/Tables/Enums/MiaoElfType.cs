/// <summary>
/// MiaoElf kinds; BaoJiKa is numbered 1, not 0.
/// </summary>
public enum MiaoElfType
{
    BaoJiKa = 1,
}
