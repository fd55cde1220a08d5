/*
 * Keeps one callback list per notification type. Posting calls that type's callbacks in the order
 * they were added, and does nothing for a type nobody listens to. A callback added twice runs
 * twice, and removing it drops only one copy.
 */
#region Using Declarations

using System;
using System.Collections.Generic;

#endregion

/// <summary>
/// Hands each posted notification to every listener of its type.
/// </summary>
public class NotificationCenter
{
    public static readonly NotificationCenter defaultCenter = new NotificationCenter();

    private readonly Dictionary<NotificationTypes, List<Action<Notification>>> listeners =
        new Dictionary<NotificationTypes, List<Action<Notification>>>();

    public void addListener(Action<Notification> listener, NotificationTypes type)
    {
        if (!listeners.ContainsKey(type))
            listeners[type] = new List<Action<Notification>>();
        listeners[type].Add(listener);
    }

    public void removeListener(Action<Notification> listener, NotificationTypes type)
    {
        if (listeners.TryGetValue(type, out var typeListeners))
            typeListeners.Remove(listener);
    }

    public void postNotification(Notification note)
    {
        if (listeners.TryGetValue(note.type, out var typeListeners))
            foreach (var listener in typeListeners.ToArray())
                listener(note);
    }
}
