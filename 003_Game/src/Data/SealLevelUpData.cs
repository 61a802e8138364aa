/*
 * Keeps seal level-up rows in a single instance, created on the first Instance call, in a
 * dictionary keyed by one ulong packed from type, faction and level. The row's key property and
 * the lookup both build that number with MakeKey, so a stored row and a query with the same three
 * values land on the same key. GetSealLevelUp logs an error and returns null on a miss.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Seal level-up rows keyed by packed (Type, Faction, Level); Type is the SealOpType of the row.
    /// </summary>
    public class SealLevelUpData : DataSource
    {
        static SealLevelUpData _instance = null;
        private Dictionary<ulong, SealLevelUpTemplate> _datasheet = new Dictionary<ulong, SealLevelUpTemplate>();

        public static SealLevelUpData Instance()
        {
            if (_instance == null)
            {
                _instance = new SealLevelUpData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Seal_LevelUp.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ulong, SealLevelUpTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing row logs an error and returns null.
        /// </summary>
        public SealLevelUpTemplate GetSealLevelUp(ushort type, short faction, ushort level)
        {
            SealLevelUpTemplate template;
            _datasheet.TryGetValue(SealLevelUpTemplate.MakeKey(type, faction, level), out template);
            if (template == null)
            {
                Module.Log.Error("SealLevelUpData.GetSealLevelUp can't find the template:" + type + "," + faction + "," + level);
            }
            return template;
        }
    }

    public class SealLevelUpTemplate : TELNERIO.Common.SealDef.SealLevelUpTemplate
    {
        public ulong key
        {
            get { return MakeKey(Type, Faction, Level); }
        }

        public static ulong MakeKey(ushort type, short faction, ushort level)
        {
            // Type fills bits 32 to 47, faction bits 16 to 31 and level bits 0 to 15: type 2,
            // faction -1, level 3 gives 0x2FFFF0003. Casting faction through ushort first keeps a
            // negative faction to 16 bits, because a direct cast would sign-extend it over the
            // type bits.
            return ((ulong)type << 32) | ((ulong)(ushort)faction << 16) | level;
        }
    }
}
