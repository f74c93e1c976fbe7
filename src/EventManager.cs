using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Typed message bus. A post reaches every handler registered for exactly that type, whether its
/// object is active or not; a handler that throws is logged and the others still run.
/// </summary>
public class EventManager
{
    public static readonly EventManager Instance = new EventManager();

    private readonly Dictionary<Type, List<Delegate>> handlers = new Dictionary<Type, List<Delegate>>();

    public void Register<T>(Action<T> handler)
    {
        List<Delegate> list;
        if (!handlers.TryGetValue(typeof(T), out list))
        {
            handlers[typeof(T)] = list = new List<Delegate>();
        }
        list.Add(handler);
    }

    public void Unregister<T>(Action<T> handler)
    {
        List<Delegate> list;
        if (handlers.TryGetValue(typeof(T), out list))
        {
            list.Remove(handler);
        }
    }

    public void Post<T>(T e)
    {
        List<Delegate> list;
        if (!handlers.TryGetValue(typeof(T), out list))
        {
            return;
        }
        // A copy, since handlers may unregister (or register) while the post runs; one removed
        // during this post is skipped.
        foreach (Delegate d in list.ToArray())
        {
            if (!list.Contains(d))
            {
                continue;
            }
            try
            {
                ((Action<T>)d)(e);
            }
            catch (Exception ex)
            {
                Debug.LogError("EventManager " + typeof(T).Name + ": " + ex);
            }
        }
    }
}
