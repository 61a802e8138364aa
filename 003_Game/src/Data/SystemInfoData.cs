using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// System messages keyed by ID: the text and the up to three areas it shows in.
    /// </summary>
    public class SystemInfoData : DataSource
    {
        static SystemInfoData _instance = null;
        private Dictionary<int, SystemInfo> _datasheet = new Dictionary<int, SystemInfo>();

        public static SystemInfoData Instance()
        {
            if (_instance == null)
            {
                _instance = new SystemInfoData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Public_SystemInfo.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<int, SystemInfo>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public SystemInfo GetSystemInfo(int id)
        {
            SystemInfo template;
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("SystemInfoData.GetSystemInfo can't find the template:" + id);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
    public class SystemInfo
    {
        /// <summary>
        /// Dictionary key; must stay equal to ID.
        /// </summary>
        public int key
        {
            get { return ID; }
        }

        public int ID;
        public string Text;
        /// <summary>
        /// Where the text shows; 0 is nowhere.
        /// </summary>
        public int Area1;
        public int Area2;
        public int Area3;
    }
}
