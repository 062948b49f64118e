using System;
using System.Collections.Generic;

/// <summary>
/// A message bus by channel: each pushed event reaches the handlers of its channel with its code and
/// data (the sound player listens on Sounds).
/// </summary>
public static class Notification
{
    private static readonly Dictionary<NotificationType, Action<int, object>> handlers = new Dictionary<NotificationType, Action<int, object>>();

    public static void AddListener(NotificationType type, Action<int, object> handler)
    {
        Action<int, object> old;
        handlers.TryGetValue(type, out old);
        handlers[type] = old + handler;
    }

    public static void RemoveListener(NotificationType type, Action<int, object> handler)
    {
        Action<int, object> old;
        if (handlers.TryGetValue(type, out old))
            handlers[type] = old - handler;
    }

    public static void Push(NotificationType type, int evt)
    {
        Push<object>(type, evt, null);
    }

    public static void Push<T>(NotificationType type, int evt, T data)
    {
        Action<int, object> handler;
        if (handlers.TryGetValue(type, out handler) && handler != null)
            handler(evt, data);
    }
}
