/*
 * Holds one row of name and text limits per language from the global config CSV, keyed by language
 * string, behind one lazily created shared instance. LoadFile reads the file, LoadData fills the
 * table, and GetCurConfigTemplate returns the row matching the current GameConfig.LANG, so the
 * result follows that value at each call.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Name and text limits per language; the current one is the row of GameConfig.LANG.
    /// </summary>
    public class GlobalConfigData : DataSource
    {
        static GlobalConfigData _instance = null;
        /// <summary>
        /// Keyed with the default string comparer, so the language match is exact and
        /// case-sensitive.
        /// </summary>
        private Dictionary<string, GlobalConfigTemplate> _datasheet = new Dictionary<string, GlobalConfigTemplate>();

        public GlobalConfigData()
        {

        }

        public static GlobalConfigData Instance()
        {
            if (_instance == null)
            {
                _instance = new GlobalConfigData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Public_GlobalConfig.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<string, GlobalConfigTemplate>(_datasheet);
        }

        /// <summary>
        /// A language with no row logs an error and returns null.
        /// </summary>
        public GlobalConfigTemplate GetCurConfigTemplate()
        {
            GlobalConfigTemplate template;
            // GameConfig.LANG must not be null here, since Dictionary throws on a null key; an
            // unknown language only leaves template null.
            _datasheet.TryGetValue(GameConfig.LANG, out template);
            if (template == null)
            {
                Module.Log.Error("GlobalConfigData.GetCurConfigTemplate can't find the template:" + GameConfig.LANG);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
    public class GlobalConfigTemplate
    {
        public string key
        {
            // Returns Language, the string GetCurConfigTemplate looks rows up by.
            get { return Language; }
        }

        public string Language;
        public ushort IsRandomName;
        public int MinRoleNameLength;
        public int MaxRoleNameLength;
        public int MinGuildNameLength;
        public int MaxGuildNameLength;
        public int MaxGuildBulletinLength;
    }
}
