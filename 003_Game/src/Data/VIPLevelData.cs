/*
 * Loads VIP level rows into a list and answers lookups by level with linear scans. vipLevels and
 * GetVIPCount expose the stored list and its size.
 */
using System.Collections.Generic;
using System.Reflection;
using TELNERIO.Common.VIPDef;

namespace Data
{
    public class VIPLevelData : DataSource
    {
        static VIPLevelData _instance = null;
        private List<VIPLevelTemplate> _datasheet = new List<VIPLevelTemplate>();

        public VIPLevelData()
        {
        }

        public static VIPLevelData Instance()
        {
            if (_instance == null)
            {
                _instance = new VIPLevelData();
            }

            return _instance;
        }

        public List<VIPLevelTemplate> vipLevels
        {
            get { return _datasheet; }
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/VIP_Level.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<VIPLevelTemplate>(_datasheet);
        }

        public int GetVIPCount()
        {
            return _datasheet.Count;
        }

        /// <summary>
        /// List.Find returns the first row with this Level, or null without logging when none
        /// matches.
        /// </summary>
        public VIPLevelTemplate GetVIPTemplate(ushort level)
        {
            ushort vipLevel = level;
            return _datasheet.Find(template => template.Level == vipLevel);
        }

        /// <summary>
        /// Scans in sheet order and returns the first match's Recharge. A return of -1 marks a
        /// level that is not in the sheet.
        /// </summary>
        public int GetVIPRechargeValue(ushort level)
        {
            foreach (VIPLevelTemplate template in _datasheet)
            {
                if (template.Level == level)
                {
                    return template.Recharge;
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// Extends the base VIPLevelTemplate of the same name with a Desc column.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class VIPLevelTemplate : TELNERIO.Common.VIPDef.VIPLevelTemplate
    {
        public string Desc;
        public VIPLevelTemplate()
        {
        }
    }
}
