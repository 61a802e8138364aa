using System;
using System.Security.Cryptography;
using System.Text;

namespace Game.GameLogic
{
    /// <summary>
    /// Builds a GET url: a base address and escaped name=value parameters in the order added.
    /// </summary>
    public class HttpQueryBuilder
    {
        private string _base = string.Empty;
        private StringBuilder _query = new StringBuilder();

        public void SetBase(string url)
        {
            _base = url;
        }

        public void AddParam(string name, object value)
        {
            if (_query.Length > 0)
            {
                _query.Append('&');
            }
            _query.Append(Uri.EscapeDataString(name)).Append('=').Append(Uri.EscapeDataString(value == null ? string.Empty : value.ToString()));
        }

        public void AddParamHex(string name, ulong value)
        {
            AddParam(name, value.ToString("x"));
        }

        /// <summary>
        /// Adds the MD5 (lower-case hex) of the parameters so far joined with the key by '&'.
        /// </summary>
        public void AddParamSign(string name, string key)
        {
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(_query.ToString() + "&" + key));
            StringBuilder sign = new StringBuilder();
            foreach (byte b in hash)
            {
                sign.Append(b.ToString("x2"));
            }
            AddParam(name, sign.ToString());
        }

        public string Build()
        {
            if (_query.Length == 0)
            {
                return _base;
            }
            return _base + (_base.Contains("?") ? "&" : "?") + _query.ToString();
        }
    }
}
