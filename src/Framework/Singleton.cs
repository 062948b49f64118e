/// <summary>
/// One shared instance of a plain class, made on first use. Panels, models, table managers and the
/// network controller are all reached through it.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = new T();
            return instance;
        }
    }

    /// <summary>
    /// Drops the shared instance, so the next use makes a new one (a new login starts clean).
    /// </summary>
    public static void Release()
    {
        instance = null;
    }
}
