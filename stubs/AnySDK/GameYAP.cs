// Stand-in for the SDK's payment layer: it keeps each order and answers unpaid. Only a test's own
// call may set answerCode to PAY_SUCCESS.
using System.Collections.Generic;
using UnityEngine;

namespace game
{
    public class GameYAP
    {
        public const int PAY_SUCCESS = 0;
        public const int PAY_FAIL = 1;

        private static GameYAP _instance;
        public static GameYAP getInstance() { return _instance ?? (_instance = new GameYAP()); }

        /// <summary>Whether the channel offers its own payment center.</summary>
        public bool center;
        public int answerCode = PAY_FAIL;
        public readonly List<Dictionary<string, string>> orders = new List<Dictionary<string, string>>();

        private MonoBehaviour _script;
        private string _function;

        public void setListener(MonoBehaviour script, string function) { _script = script; _function = function; }
        public bool hasCenter() { return center; }

        public void payForProduct(Dictionary<string, string> info)
        {
            orders.Add(new Dictionary<string, string>(info));
            string product;
            info.TryGetValue("Product_Id", out product);
            GameUtil.Notify(_script, _function, answerCode, product);
        }

        /// <summary>Each order is answered at once, so no payment is ever left pending to reset.</summary>
        public void resetPayState() { }
    }
}
