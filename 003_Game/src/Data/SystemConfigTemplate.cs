/*
 * Holds one config row with three integer values and exposes them as a three-element array, filled
 * on first access.
 */
using System.Reflection;
using Engine.Utility;
using Engine;
using Engine.Assets;
using World;

namespace Data 
{
    [Obfuscation(Exclude = true)]
    public class SystemConfigTemplate
    {
        public int ID;
        public string Desc;
        public int Config1;
        public int Config2;
        public int Config3;

        private bool _init = false;
        /// <summary>
        /// Copied once from Config1 to Config3, so later changes to those fields don't reach this
        /// array.
        /// </summary>
        int[] _configData = new int[3];
        private void InitConfigData()
        {
            if (_init)
                return;
            _init = true;
            _configData[0] = Config1;
            _configData[1] = Config2;
            _configData[2] = Config3;
        }

        /// <summary>
        /// Returns the cached array itself, so writes into it change what later calls read.
        /// </summary>
        public int[] GetConfigData()
        {
            if (!_init)
                InitConfigData();
            return _configData;
        }

        public int GetConfigData(int index)
        {
            if (!_init)
                InitConfigData();
            // Any index of 3 or above yields 0 instead of throwing.
            if (index >= _configData.Length)
                return 0;
            return _configData[index];
        }

    }
}
