using UnityEngine;

/// <summary>
/// One shared component on its own object, kept across scene loads. The first use makes the object
/// when none has registered itself yet.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                instance = go.AddComponent<T>();
            }
            return instance;
        }
    }

    public MonoSingleton()
    {
        instance = this as T;
    }
}
