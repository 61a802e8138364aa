/*
 * Keeps the per-level experience table in a single instance, created on the first Instance call,
 * in a dictionary keyed by level. LoadData passes that dictionary to LoadDataSheet after LoadFile
 * has named the table file. GetRoleLevelExp is the only read path, and it logs an error and
 * returns null for a level with no row.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Experience caps keyed by level.
    /// </summary>
    public class RoleLevelExpData : DataSource
    {
        static RoleLevelExpData _instance = null;
        private Dictionary<ushort, RoleLevelExp> _datasheet = new Dictionary<ushort, RoleLevelExp>();

        public static RoleLevelExpData Instance()
        {
            if (_instance == null)
            {
                _instance = new RoleLevelExpData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Role_LevelExp.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, RoleLevelExp>(_datasheet);
        }

        /// <summary>
        /// A missing level logs an error and returns null.
        /// </summary>
        public RoleLevelExp GetRoleLevelExp(ushort level)
        {
            RoleLevelExp template;
            // On a miss TryGetValue leaves template null, so the check below handles both a
            // missing level and a stored null row.
            _datasheet.TryGetValue(level, out template);
            if (template == null)
            {
                Module.Log.Error("RoleLevelExpData.GetRoleLevelExp can't find the template:" + level);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
    public class RoleLevelExp
    {
        /// <summary>
        /// Dictionary key; must stay equal to Level.
        /// </summary>
        public ushort key
        {
            get { return Level; }
        }

        public ushort Level;
        public long UpperExp;
        public int PetUpperExp;
        public uint PublicSpellExpMax;
    }
}
