/*
 * Keeps one combined delegate per event name. addListener chains a listener onto it,
 * removeListener takes one off, and dispatcherEvent calls the whole chain with a null sender and
 * the event.
 */
using System.Collections.Generic;

public static class GameEventDispatcher
{
    static Dictionary<string, OnGameEvent> listeners = new Dictionary<string, OnGameEvent>();

    public static void addListener(string eventName, OnGameEvent listener)
    {
        OnGameEvent current;
        listeners.TryGetValue(eventName, out current);
        // Adding to a null delegate yields just the new listener, so the first listener needs no
        // special case.
        listeners[eventName] = current + listener;
    }

    public static void removeListener(string eventName, OnGameEvent listener)
    {
        OnGameEvent current;
        if (listeners.TryGetValue(eventName, out current))
            listeners[eventName] = current - listener;
    }

    // A null eventName sends the event under its own name (ActiveValueManager does so).
    public static void dispatcherEvent(string eventName, GameEvent evt)
    {
        OnGameEvent current;
        // Removing every listener leaves a null entry behind, and this check skips it.
        if (listeners.TryGetValue(eventName ?? evt.name, out current) && current != null)
            current(null, evt);
    }
}
