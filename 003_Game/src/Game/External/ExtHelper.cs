using System;
using System.Collections;
using System.Net.NetworkInformation;
using UnityEngine;

namespace Game.External
{
    /// <summary>
    /// Device queries and URL fetches for the game; a hidden persistent object runs the fetches.
    /// </summary>
    public class ExtHelper : MonoBehaviour
    {
        /// <summary>The reply (text, or bytes when asked for), or null when every try failed.</summary>
        public delegate void GetURLResult(object result);

        private static ExtHelper _host;

        /// <summary>
        /// Fetches url (a post when postData or form is given), trying again up to retry more times
        /// on failure; a try still running after timeout seconds (0: no limit) fails.
        /// </summary>
        public static void GetURL(string url, bool binary, GetURLResult callback, int retry = 0, float timeout = 0f, byte[] postData = null, WWWForm form = null)
        {
            if (string.IsNullOrEmpty(url))
            {
                if (callback != null)
                    callback(null);
                return;
            }
            if (_host == null)
            {
                GameObject go = new GameObject("ExtHelper");
                DontDestroyOnLoad(go);
                _host = go.AddComponent<ExtHelper>();
            }
            _host.StartCoroutine(Fetch(url, binary, callback, retry, timeout, postData, form));
        }

        private static IEnumerator Fetch(string url, bool binary, GetURLResult callback, int retry, float timeout, byte[] postData, WWWForm form)
        {
            for (int tries = 0; ; ++tries)
            {
                WWW www = form != null ? new WWW(url, form) : postData != null ? new WWW(url, postData) : new WWW(url);
                float start = Time.realtimeSinceStartup;
                while (!www.isDone && (timeout <= 0f || Time.realtimeSinceStartup - start < timeout))
                    yield return null;

                if (www.isDone && string.IsNullOrEmpty(www.error))
                {
                    object result = binary ? (object)www.bytes : www.text;
                    www.Dispose();
                    if (callback != null)
                        callback(result);
                    yield break;
                }
                www.Dispose();
                if (tries >= retry)
                {
                    if (callback != null)
                        callback(null);
                    yield break;
                }
            }
        }

        /// <summary>The iOS advertising id; no other device has one.</summary>
        public static string GetIDFA()
        {
            return string.Empty;
        }

        /// <summary>The first working network adapter's address, as "AA:BB:CC:DD:EE:FF"; empty if none.</summary>
        public static string GetMacAddress()
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus != OperationalStatus.Up || nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    continue;
                byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
                if (mac.Length > 0)
                    return BitConverter.ToString(mac).Replace('-', ':');
            }
            return string.Empty;
        }

        /// <summary>Free memory in bytes: what the machine holds less what is in use.</summary>
        public static long GetFreeMemory()
        {
            GCMemoryInfo info = GC.GetGCMemoryInfo();
            return info.TotalAvailableMemoryBytes - info.MemoryLoadBytes;
        }

        /// <summary>Joining a QQ group takes the QQ client, which only a mobile device has.</summary>
        public static bool JoinQQGroup(string qqGroup, string key)
        {
            return false;
        }
    }
}
