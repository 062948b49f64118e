/*
 * Routes each dispatched event to the delegate chain registered under its GameEvent type, through
 * one lazily created shared instance; events with no listeners are ignored.
 */
using System;
using System.Collections.Generic;

/// <summary>Game events to their listeners.</summary>
public class EventDispatcher
{
    private static EventDispatcher instance;
    private readonly Dictionary<GameEvent, Action<BaseEvent>> listeners = new Dictionary<GameEvent, Action<BaseEvent>>();

    public static EventDispatcher Instance
    {
        get
        {
            if (instance == null)
                instance = new EventDispatcher();
            return instance;
        }
    }

    public void AddEventListener(GameEvent evt, Action<BaseEvent> handler)
    {
        Action<BaseEvent> old;
        listeners.TryGetValue(evt, out old);
        // Removing before adding keeps a handler registered at most once per event; with no entry
        // old is null, and null minus then plus handler yields just handler.
        listeners[evt] = old - handler + handler;
    }

    public void RemoveEventListener(GameEvent evt, Action<BaseEvent> handler)
    {
        Action<BaseEvent> old;
        if (listeners.TryGetValue(evt, out old))
            listeners[evt] = old - handler;
    }

    public void DispatchEvent(BaseEvent evt)
    {
        Action<BaseEvent> handler;
        if (listeners.TryGetValue(evt.type, out handler) && handler != null)
            handler(evt);
    }
}
