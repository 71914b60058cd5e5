using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);

/// <summary>
/// Thrown by Broadcast when no listener is registered for the event; callers that may broadcast
/// with nobody listening catch it.
/// </summary>
public class BroadcastException : Exception
{
    public BroadcastException(string msg) : base(msg)
    {
    }
}

/// <summary>
/// The listeners of every event, by name; an event keeps one signature.
/// </summary>
internal static class MessengerInternal
{
    private static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Delegate handler)
    {
        Delegate d;
        eventTable.TryGetValue(eventType, out d);
        eventTable[eventType] = Delegate.Combine(d, handler);
    }

    public static void RemoveListener(string eventType, Delegate handler)
    {
        Delegate d;
        if (!eventTable.TryGetValue(eventType, out d))
            return;
        d = Delegate.Remove(d, handler);
        if (d == null)
            eventTable.Remove(eventType);
        else
            eventTable[eventType] = d;
    }

    public static T GetListeners<T>(string eventType) where T : class
    {
        Delegate d;
        if (!eventTable.TryGetValue(eventType, out d))
            throw new BroadcastException("Broadcasting message \"" + eventType + "\" but no listener found.");
        return d as T;
    }
}

/// <summary>
/// Events by name, without arguments: each broadcast calls every listener of its event.
/// </summary>
public static class Messenger
{
    public static void AddListener(string eventType, Callback handler)
    {
        MessengerInternal.AddListener(eventType, handler);
    }

    public static void RemoveListener(string eventType, Callback handler)
    {
        MessengerInternal.RemoveListener(eventType, handler);
    }

    public static void Broadcast(string eventType)
    {
        MessengerInternal.GetListeners<Callback>(eventType)();
    }
}

/// <summary>
/// Events by name with one argument.
/// </summary>
public static class Messenger<T>
{
    public static void AddListener(string eventType, Callback<T> handler)
    {
        MessengerInternal.AddListener(eventType, handler);
    }

    public static void RemoveListener(string eventType, Callback<T> handler)
    {
        MessengerInternal.RemoveListener(eventType, handler);
    }

    public static void Broadcast(string eventType, T arg1)
    {
        MessengerInternal.GetListeners<Callback<T>>(eventType)(arg1);
    }
}

/// <summary>
/// Events by name with two arguments.
/// </summary>
public static class Messenger<T, U>
{
    public static void AddListener(string eventType, Callback<T, U> handler)
    {
        MessengerInternal.AddListener(eventType, handler);
    }

    public static void RemoveListener(string eventType, Callback<T, U> handler)
    {
        MessengerInternal.RemoveListener(eventType, handler);
    }

    public static void Broadcast(string eventType, T arg1, U arg2)
    {
        MessengerInternal.GetListeners<Callback<T, U>>(eventType)(arg1, arg2);
    }
}
