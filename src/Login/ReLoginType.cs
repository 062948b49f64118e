/// <summary>Login channels.</summary>
public enum ReLoginType
{
    /// <summary>
    /// Explicit values keep a saved loginType meaning the same if members are reordered.
    /// </summary>
    None = 0,
    PCLogin = 1,
    QQLogin = 2,
    WxLogin = 3,
    UUID = 4,
    MPhone = 5,
    FaceBook = 6,
}
