/*
 * Keeps the NPC kill settings table in a dictionary keyed by the 16-bit kill info ID and serves
 * lookups through GetKillInfoTemplate. LoadData fills it through the base class's LoadDataSheet.
 * Instance lazily creates the one shared object that loading and lookups must both go through to
 * see the same rows.
 */
using System.Collections.Generic;
using TELNERIO.Common.NpcDef;

namespace Data
{
    /// <summary>
    /// NPC kill settings and rewards, keyed by KillInfoID.
    /// </summary>
    public class NPCKillInfoData : DataSource
    {
        static NPCKillInfoData _instance = null;
        private Dictionary<ushort, NPCKillInfoTemplate> _datasheet = new Dictionary<ushort, NPCKillInfoTemplate>();

        public NPCKillInfoData()
        {

        }

        public static NPCKillInfoData Instance()
        {
            if (_instance == null)
            {
                _instance = new NPCKillInfoData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/NPC_KillInfo.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, NPCKillInfoTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public NPCKillInfoTemplate GetKillInfoTemplate(ushort killInfoID)
        {
            NPCKillInfoTemplate template;
            // An absent ID leaves template null, which is logged and returned as is.
            _datasheet.TryGetValue(killInfoID, out template);
            if (template == null)
            {
                Module.Log.Error("NPCKillInfoData.GetKillInfoTemplate can't find the template:" + killInfoID);
            }
            return template;
        }
    }

    public class NPCKillInfoTemplate : NpcKillInfoTemplate
    {
        /// <summary>
        /// Reads the inherited KillInfoID, so the dictionary key is the row's own ID.
        /// </summary>
        public ushort key
        {
            get { return KillInfoID; }
        }
    }
}
