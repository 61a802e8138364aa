using System;
using System.Collections.Generic;
using Game.External;
using LitJson;

namespace Data
{
    /// <summary>
    /// The server list the login offers. It is not a table: Load fetches it from
    /// GameConfig.SERVER_LIST_URL, a JSON array of servers (see ServerInfo). Normal and test
    /// servers are numbered separately.
    /// </summary>
    public class ServerListData
    {
        static ServerListData _instance = null;
        private List<ServerInfo> _servers = new List<ServerInfo>();
        private Action _onLoadComplete;

        public static ServerListData Instance()
        {
            if (_instance == null)
            {
                _instance = new ServerListData();
            }
            return _instance;
        }

        /// <summary>
        /// Replaces the list with the fetched one and then calls onLoadComplete; a failed fetch or
        /// bad JSON is logged and leaves the list empty.
        /// </summary>
        public void Load(Action onLoadComplete)
        {
            _onLoadComplete = onLoadComplete;
            ExtHelper.GetURL(GameConfig.SERVER_LIST_URL, false, OnFetchServerList);
        }

        private void OnFetchServerList(object result)
        {
            _servers.Clear();
            string text = result as string;
            if (string.IsNullOrEmpty(text))
            {
                Module.Log.Error("ServerListData.Load no server list from:" + GameConfig.SERVER_LIST_URL);
            }
            else
            {
                try
                {
                    List<ServerInfo> servers = JsonMapper.ToObject<List<ServerInfo>>(text);
                    if (servers != null)
                    {
                        _servers.AddRange(servers);
                    }
                }
                catch (Exception e)
                {
                    Module.Log.Error("ServerListData.Load invalid server list:" + e.Message);
                }
            }
            if (_onLoadComplete != null)
            {
                _onLoadComplete();
            }
        }

        public bool IsEmpty()
        {
            return _servers.Count == 0;
        }

        /// <summary>
        /// An empty sid returns null quietly; an unknown one logs an error and returns null.
        /// </summary>
        public ServerInfo GetServerInfoBySid(string sid)
        {
            if (string.IsNullOrEmpty(sid))
            {
                return null;
            }
            foreach (ServerInfo info in _servers)
            {
                if (info.sid == sid)
                {
                    return info;
                }
            }
            Module.Log.Error("ServerListData.GetServerInfoBySid can't find the server:" + sid);
            return null;
        }

        /// <summary>
        /// The newest normal server, or the first test server when there is no normal one.
        /// </summary>
        public ServerInfo GetDefaultServerInfo()
        {
            ServerInfo newest = null;
            foreach (ServerInfo info in _servers)
            {
                if (!info.test && (newest == null || info.number > newest.number))
                {
                    newest = info;
                }
            }
            if (newest == null)
            {
                newest = _servers.Find(info => info.test);
            }
            return newest;
        }

        public bool HasTestServer()
        {
            return _servers.Exists(info => info.test);
        }

        /// <summary>
        /// Whether a normal server is numbered within startNumber..endNumber, both included.
        /// </summary>
        public bool HasServerInfo(int startNumber, int endNumber)
        {
            return _servers.Exists(info => !info.test && info.number >= startNumber && info.number <= endNumber);
        }

        public ServerInfo GetNormalServerInfoByNumber(int number)
        {
            return _servers.Find(info => !info.test && info.number == number);
        }

        public ServerInfo GetTestServerInfoByNumber(int number)
        {
            return _servers.Find(info => info.test && info.number == number);
        }

        /// <summary>
        /// 0 when there is no normal server.
        /// </summary>
        public int GetMaxNumberOfNormalServer()
        {
            return GetNumberBound(false, true);
        }

        public int GetMinNumberOfNormal()
        {
            return GetNumberBound(false, false);
        }

        public int GetMaxNumberOfTestServer()
        {
            return GetNumberBound(true, true);
        }

        public int GetMinNumberOfTest()
        {
            return GetNumberBound(true, false);
        }

        private int GetNumberBound(bool test, bool max)
        {
            bool found = false;
            int bound = 0;
            foreach (ServerInfo info in _servers)
            {
                if (info.test != test)
                {
                    continue;
                }
                if (!found || (max ? info.number > bound : info.number < bound))
                {
                    bound = info.number;
                    found = true;
                }
            }
            return bound;
        }
    }

    /// <summary>
    /// One server of the list, as the JSON names its fields.
    /// </summary>
    public class ServerInfo
    {
        public string sid;
        /// <summary>
        /// The main server this one belongs to.
        /// </summary>
        public string sid0;
        public string name;
        /// <summary>
        /// The front end to connect to, "host:port".
        /// </summary>
        public string fep;
        /// <summary>
        /// Index into GlobalStringData.SERVER_STATUS_IMAGE.
        /// </summary>
        public int status;
        public int number;
        public bool test;
    }
}
