/*
 * Keeps one combined delegate per event type; Broadcast calls its callbacks in the order they were
 * added.
 */
using System;
using System.Collections.Generic;

public enum EventsType
{
    AtkBtnClick,
    PlayerRevive
}

/// <summary>
/// Parameterless events by type. Listeners stay until RemoveAllListener clears their type.
/// </summary>
public class EventsCenter
{
    private static Dictionary<EventsType, Action> events = new Dictionary<EventsType, Action>();

    public static void AddListener(EventsType type, Action callBack)
    {
        Action listeners;
        events.TryGetValue(type, out listeners);
        // When the type is new, listeners is null and null + callBack is just callBack; adding one
        // callback twice makes it run twice.
        events[type] = listeners + callBack;
    }

    public static void RemoveAllListener(EventsType type)
    {
        events.Remove(type);
    }

    public static void Broadcast(EventsType type)
    {
        Action listeners;
        if (events.TryGetValue(type, out listeners) && listeners != null)
        {
            listeners();
        }
    }
}
