/*
 * Generic callback pair for repeated actions: CheckContinue returns whether to go on for a
 * parameter, and DoRepeat performs a round given a count.
 */
using UnityEngine;

namespace Game.GameLogic
{
    public interface IAutoRepeatListener<T>
    {
        bool CheckContinue(T param);
        bool DoRepeat(T param, int count);
    }
}
