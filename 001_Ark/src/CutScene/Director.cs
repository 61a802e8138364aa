/*
 * Plays a cut scene made of the Action components found under this object. Start gathers them,
 * including inactive ones, lets each compute its real start time and sorts them by it. Play rearms
 * the actions and records the start. Each frame, Update passes every action the elapsed time and
 * the previous frame's value, so actions fire as their times arrive. EventAction steps reach a
 * single listener through RaiseEvent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Ark.CutScene
{
public class Director : MonoBehaviour
{
    public bool playOnStart = false;

    public delegate void EventListener(string msg);

    private List<Action> _actions = new List<Action>();
    private float _startTime = 0;
    /// <summary>
    /// Previous frame's elapsed time; it is -1 before the first update, so actions at time zero
    /// still see time advance.
    /// </summary>
    private float _elapsedTime = -1;
    private bool _playing = false;

    private EventListener _eventListener = null;

    void Start()
    {
        _actions.Clear();
        // Actions are collected only here, so ones added later are not played.
        GetComponentsInChildren<Action>(true, _actions);

        for (int i = 0; i < _actions.Count; ++i)
        {
            _actions[i].Init();
        }

        _actions.Sort(Action.Compare);

        if (playOnStart == true)
            Play();
    }

    public bool IsPlaying()
    {
        return _playing;
    }

    public void Play()
    {
        _playing = true;
        _startTime = Time.time;
        _elapsedTime = -1;

        for (int i = 0; i < _actions.Count; ++i)
        {
            _actions[i].Prepare();
        }

        // The immediate update fires actions at time zero in the same frame Play is called.
        Update();
    }

    public void GoToEnd()
    {
        if (_playing == false)
            return;

        if (_actions.Count <= 0)
            return;

        // Moving the start back by the last real time plus 0.01 pushes elapsed time past every
        // action: after 2 s with the last action at 8, elapsed becomes 10.01, so every one-shot
        // action fires on this update and each repeating one at most once.
        float time = _actions[_actions.Count - 1].GetRealTime() + 0.01f;
        if (time < 0)
            return;

        _startTime -= time;
        
        Update();
    }

    public void Stop()
    {
        _playing = false;

        _startTime = 0;
        _elapsedTime = -1;
    }

    void Update()
    {
        if (_playing == false)
            return;

        float now = Time.time - _startTime;

        for (int i = 0; i < _actions.Count; ++i)
        {
            _actions[i].OnUpdate(now, _elapsedTime);
        }

        _elapsedTime = now;
    }

    public void SetEventListener(EventListener listener)
    {
        // Only one listener is held; setting a new one replaces the previous one.
        _eventListener = listener;
    }

    public void RaiseEvent(string msg)
    {
        if (_eventListener != null)
            _eventListener(msg);
    }
}
} // namespace Ark.CutScene
