using game;
using System.Collections.Generic;
using UnityEngine;

namespace Game.External
{
    /// <summary>
    /// Payment backend over the SDK's GameYAP; init must run before any other member.
    /// </summary>
    class YAPAnySDK : YAPInterface
    {
        GameYAP _instance;

        public void init(MonoBehaviour script, string function)
        {
            _instance = GameYAP.getInstance();
            _instance.setListener(script, function);
        }

        public bool hasCenter()
        {
            return _instance.hasCenter();
        }

        public void yap(Dictionary<string, string> info)
        {
            _instance.payForProduct(info);
        }

        public void reset()
        {
            _instance.resetPayState();
        }
    }
}
