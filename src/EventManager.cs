/*
 * A single global table of named events. Listening to a name creates its UnityEvent the first
 * time. Triggering invokes whatever is registered for that name at that moment, and an unknown
 * name does nothing.
 */
using System.Collections.Generic;
using UnityEngine.Events;

public class EventManager
{
    /// <summary>
    /// Created when the class is first used, so Instance is never null.
    /// </summary>
    static EventManager instance = new EventManager();

    /// <summary>
    /// Entries are never removed, even when their last listener goes.
    /// </summary>
    Dictionary<string, UnityEvent> events = new Dictionary<string, UnityEvent>();

    public static EventManager Instance
    {
        get { return instance; }
    }

    public void StartListening(string eventId, UnityAction listener)
    {
        UnityEvent ev;
        if (!events.TryGetValue(eventId, out ev))
        {
            ev = new UnityEvent();
            events.Add(eventId, ev);
        }
        ev.AddListener(listener);
    }

    /// <summary>
    /// An event or listener that was never added is ignored.
    /// </summary>
    public void StopListening(string eventId, UnityAction listener)
    {
        UnityEvent ev;
        if (events.TryGetValue(eventId, out ev))
        {
            ev.RemoveListener(listener);
        }
    }

    public void TriggerEvent(string eventId)
    {
        UnityEvent ev;
        if (events.TryGetValue(eventId, out ev))
        {
            ev.Invoke();
        }
    }
}
