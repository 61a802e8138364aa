/*
 * Loads wing combat rows into a dictionary keyed by job, type and level packed into one uint.
 * GetWingCombatTemplate packs its arguments with the same CalKey to find the row. Passing bErr as
 * false returns null on a miss without logging.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Data;
using Engine.Assets;
using Engine.Utility;

namespace Data
{
    public class WingCombatData : DataSource
    {
        static WingCombatData _instance = null;
        Dictionary<uint, WingCombatTemplate> _datasheet = new Dictionary<uint, WingCombatTemplate>();

        public WingCombatData()
        {
        }

        public static WingCombatData Instance()
        {
            if (_instance == null)
            {
                _instance = new WingCombatData();
            }

            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Wing_CombatID.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, WingCombatTemplate>(_datasheet);
        }

        public WingCombatTemplate GetWingCombatTemplate(ushort job,ushort type ,ushort level, bool bErr = true)
        {
            uint key = WingCombatTemplate.CalKey(job, type, level);
            WingCombatTemplate template;
            _datasheet.TryGetValue(key, out template);
            if (template == null && bErr)
            {
                Module.Log.Error(string.Format("WingCombatData.GetWingCombatTemplate can't find the template:{0} {1} {2}", job, type, level));
            }
            return template;
        }
    }


    [Obfuscation(Exclude = true)]
    public class WingCombatTemplate
    {
        public ushort Job;
        public ushort Type;
        public ushort Level;
        public int CombatID;

        /// <summary>
        /// Computed from the row's own fields, so it always matches what CalKey gives for the same
        /// three values.
        /// </summary>
        public uint key { get { return CalKey(Job, Type, Level); } }

        public static uint CalKey(ushort job, ushort type, ushort level)
        {
            // Job goes in the top 8 bits, type in the next 8 and level in the low 16: job 2, type
            // 1, level 5 gives 0x02010005. Keys stay distinct only while job and type are below
            // 256, because wider values overlap the neighbouring bits or are shifted out.
            return ((uint)job << 24) | ((uint)type << 16) | level;
        }
    }
}
