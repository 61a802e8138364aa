using System.Collections.Generic;
using System.Reflection;
using Game.GameLogic;
using UnityEngine;
using World.AoI;

namespace Game.External
{
    /// <summary>
    /// Sends purchases to the SDK. Off mobile there is no backend: no center, and Pay does nothing.
    /// A paid order is granted by the server (NotifyPaySuccess), not by the SDK's answer.
    /// </summary>
    public class YAPHandler : MonoBehaviour
    {
        private YAPInterface _instance;

        void Awake()
        {
            if (!ExtSDK.IsMobilePlatform())
                return;

            _instance = new YAPAnySDK();
            // The name passed must match the callback method below, which the SDK calls by name.
            _instance.init(this, "YAPExternalCall");
        }

        public bool HasCenter()
        {
            return _instance != null && _instance.hasCenter();
        }

        /// <summary>An order with no product opens the channel's own payment center.</summary>
        public void ShowCenter()
        {
            if (_instance != null)
                _instance.yap(new Dictionary<string, string>());
        }

        public void Pay(string productID, string productName, int price)
        {
            if (_instance == null)
                return;

            Dictionary<string, string> info = new Dictionary<string, string>();
            info["Product_Id"] = productID;
            info["Product_Name"] = productName;
            info["Product_Price"] = price.ToString();
            info["Product_Count"] = "1";
            info["Server_Id"] = LoginLogic.Instance().GetCurrentServerID();
            if (MainPlayer.isValid)
            {
                info["Role_Id"] = MainPlayer.Instance().GetRoleID().ToString();
                info["Role_Name"] = MainPlayer.Instance().GetName();
            }
            _instance.yap(info);
        }

        public void Cleanup()
        {
            if (_instance != null)
                _instance.reset();
        }

        [Obfuscation(Exclude = true)]
        void YAPExternalCall(string msg)
        {
            Module.Log.Info("YAPExternalCall(" + msg + ")");
        }
    }
}
