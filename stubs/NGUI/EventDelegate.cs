// Stand-in for NGUI's EventDelegate: a list entry wrapping a parameterless handler. Lists of them
// really gain, hold and run handlers: a click, a change or a finished tween reaches the game.
using System.Collections.Generic;
using UnityEngine;

public partial class EventDelegate
{
    public delegate void Callback();

    private readonly Callback mCallback;

    public EventDelegate(Callback call) { mCallback = call; }

    internal bool isValid { get { return mCallback != null; } }

    internal void Execute() { if (mCallback != null) mCallback(); }

    public override bool Equals(object obj)
    {
        if (obj is Callback) return (Callback)obj == mCallback;
        EventDelegate other = obj as EventDelegate;
        return other != null && other.mCallback == mCallback;
    }
    public override int GetHashCode() { return mCallback == null ? 0 : mCallback.GetHashCode(); }

    /// <summary>Runs every handler in the list; a handler may add to or remove from the list while it runs.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
        {
            if (del == null) continue;
            try { del.Execute(); }
            catch (System.Exception e) { Debug.LogException(e); }
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list != null) foreach (EventDelegate del in list) if (del != null && del.isValid) return true;
        return false;
    }

    /// <summary>Adds the handler unless the list already holds it.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        foreach (EventDelegate del in list) if (del != null && del.Equals(callback)) return del;
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null || ev == null) return;
        foreach (EventDelegate del in list) if (del != null && del.Equals(ev)) return;
        list.Add(ev);
    }
}
