/*
 * Base for cut-scene steps: each action has a start time, offset by the time of its outermost
 * ActionGroup, and either fires once or repeats every cycleTime seconds. The director calls Init
 * once to fix the real start time and Prepare before each playback to rearm one-shot actions. It
 * then calls OnUpdate every frame with the current and previous elapsed times.
 */
using System;
using UnityEngine;

namespace Ark.CutScene
{
public abstract class Action : MonoBehaviour
{
    public float time = 0;
    public float cycleTime = 0;

    private float _groupTime = 0;
    private float _realTime = 0;
    private bool _played = false;

    public abstract void Perform();

    public virtual void OnUpdate(float now, float last)
    {
        if (_played == true && cycleTime <= 0) // one shot
            return;

        if (now < _realTime)
            return;

        if (cycleTime <= 0)
        {
            Perform();
            _played = true;
        }
        else
        {
            // Counts whole cycles since the start on both sides, and a rise means a boundary was
            // crossed: start 2, cycle 1, last 2.9 and now 3.1 give 0 and 1, so it performs.
            // Several boundaries crossed in one frame still perform once. With the director's
            // initial last of -1 and a start of zero or more, the first update at or after the
            // start performs.
            now = Mathf.Floor((now - _realTime) / cycleTime);
            last = Mathf.Floor((last - _realTime) / cycleTime);
            if (now > last)
                Perform();
        }
    }

    public virtual void Init()
    {
        _groupTime = ActionGroup.GetGroupTime(gameObject);
        _realTime = time + _groupTime;
    }

    public virtual void Prepare()
    {
        _played = false;
    }

    public float GetRealTime()
    {
        return _realTime;
    }

    /// <summary>
    /// Orders actions by real start time, earliest first, for the director's sort.
    /// </summary>
    public static int Compare(Action a, Action b)
    {
        if (a._realTime < b._realTime)
            return -1;
        else if (a._realTime > b._realTime)
            return 1;

        return 0;
    }
}
} // namespace Ark.CutScene
