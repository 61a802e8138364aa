/*
 * Keeps faction seals in a single instance, created on the first Instance call, in a dictionary
 * keyed by a uint packed from faction and level. The key property and GetSealTemplate both build
 * that number with MakeKey, so stored rows and lookups agree. A miss logs an error and returns
 * null.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Faction seals keyed by packed (Faction, Level); Faction is the side, the sign of the
    /// faction level.
    /// </summary>
    public class SealTemplateData : DataSource
    {
        static SealTemplateData _instance = null;
        private Dictionary<uint, SealTemplate> _datasheet = new Dictionary<uint, SealTemplate>();

        public static SealTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new SealTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Seal_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, SealTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing seal logs an error and returns null.
        /// </summary>
        public SealTemplate GetSealTemplate(short faction, ushort level)
        {
            SealTemplate template;
            _datasheet.TryGetValue(SealTemplate.MakeKey(faction, level), out template);
            if (template == null)
            {
                Module.Log.Error("SealTemplateData.GetSealTemplate can't find the template:" + faction + "," + level);
            }
            return template;
        }
    }

    public class SealTemplate : TELNERIO.Common.SealDef.SealTemplate
    {
        public uint key
        {
            get { return MakeKey(Faction, Level); }
        }

        public static uint MakeKey(short faction, ushort level)
        {
            // The 16-bit pattern of faction goes in the high half and level in the low half.
            // Faction -1 with level 5 gives 0xFFFF0005, and faction 1 with level 5 gives
            // 0x00010005, so the two sides never share a key.
            return ((uint)(ushort)faction << 16) | level;
        }
    }
}
