using UnityEngine;

/// <summary>
/// Look-ups by name under a panel or item, click binding and null-safe widget setters.
/// </summary>
public static class UIUtility
{
    /// <summary>
    /// The first object named `name` under parent, searched level by level; a placeholder parent
    /// answers a name it lacks with a new blank child.
    /// </summary>
    public static GameObject Control(string name, GameObject parent)
    {
        if (parent == null)
            return null;
        GameObject found = FindDeep(parent.transform, name);
        if (found != null)
            return found;
        Transform t = parent.transform.Find(name);
        return t == null ? null : t.gameObject;
    }

    private static GameObject FindDeep(Transform parent, string name)
    {
        System.Collections.Generic.Queue<Transform> queue = new System.Collections.Generic.Queue<Transform>();
        queue.Enqueue(parent);
        while (queue.Count > 0)
        {
            Transform t = queue.Dequeue();
            foreach (Transform child in t)
            {
                if (child.name == name)
                    return child.gameObject;
                queue.Enqueue(child);
            }
        }
        return null;
    }

    public static T GetComponent<T>(Transform parent, string name) where T : Component
    {
        GameObject go = parent == null ? null : Control(name, parent.gameObject);
        return go == null ? null : go.GetComponent<T>();
    }

    public static void BindClickEvent(GameObject go, UIEventListener.VoidDelegate callback, bool playSound = false)
    {
        if (go == null)
            return;
        UIEventListener.Get(go).onClick = callback;
    }

    public static GameObject BindClickEvent(Transform parent, string name, UIEventListener.VoidDelegate callback, bool playSound = false)
    {
        GameObject go = Control(name, parent.gameObject);
        BindClickEvent(go, callback, playSound);
        return go;
    }

    public static void RemoveClickEvent(GameObject go)
    {
        if (go == null)
            return;
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener != null)
            listener.onClick = null;
    }

    /// <summary>Sets a label's text or a sprite's name, doing nothing when the widget is missing.</summary>
    public static void Safe_NGUI<T>(ref T widget, object value) where T : UIWidget
    {
        if (widget == null)
            return;
        string text = value == null ? string.Empty : value.ToString();
        if (widget is UILabel label)
            label.text = text;
        else if (widget is UISprite sprite)
            sprite.spriteName = text;
    }

    /// <summary>Sizes a sprite to its atlas size times scale.</summary>
    public static void Snap_Sprite(UISprite sprite, float scale = 1, bool keep = false)
    {
        if (sprite == null)
            return;
        sprite.MakePixelPerfect();
        sprite.width = Mathf.RoundToInt(sprite.width * scale);
        sprite.height = Mathf.RoundToInt(sprite.height * scale);
    }

    /// <summary>Binds an item class to an existing object, without copying it.</summary>
    public static T CreateItemNoClone<T>(GameObject go) where T : AItemBase, new()
    {
        T item = new T();
        item.setObj(go);
        return item;
    }
}
