/*
 * Declares an internal service contract: init takes a MonoBehaviour and a function name string,
 * and yap takes string key-value pairs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.External
{
    internal interface YAPInterface
    {
        void init(MonoBehaviour script, string function);

        bool hasCenter();

        void yap(Dictionary<string, string> info);

        void reset();
    }
}
