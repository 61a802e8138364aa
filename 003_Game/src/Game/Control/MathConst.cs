/*
 * Gives Game.Control a float PI constant equal to Unity's Mathf.PI.
 */
using UnityEngine;

namespace Game.Control
{
    static class MathConst
    {
        public const float PI = Mathf.PI;
    }
}
