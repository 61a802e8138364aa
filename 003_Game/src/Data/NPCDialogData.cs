/*
 * Reads NPC dialog rows from their CSV file into a dictionary keyed by ID, reached through one
 * shared instance made on first use; the int overload of GetDialogTemplate screens out negative
 * IDs and hands the rest to the uint overload, which does the lookup.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// NPC dialog lines and option texts with their voice sounds, keyed by ID.
    /// </summary>
    public class NPCDialogData : DataSource
    {
        static NPCDialogData _instance = null;
        private Dictionary<uint, NPCDialogTemplate> _datasheet = new Dictionary<uint, NPCDialogTemplate>();

        public NPCDialogData()
        {

        }

        public static NPCDialogData Instance()
        {
            if (_instance == null)
            {
                _instance = new NPCDialogData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/NPC_Dialog.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, NPCDialogTemplate>(_datasheet);
        }

        public NPCDialogTemplate GetDialogTemplate(uint id)
        {
            NPCDialogTemplate template;
            // A miss leaves template null; the error is logged and null returned, so callers must
            // check.
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("NPCDialogData.GetDialogTemplate can't find the template:" + id);
            }
            return template;
        }

        /// <summary>
        /// For IDs that arrive as int; a negative ID finds nothing.
        /// </summary>
        public NPCDialogTemplate GetDialogTemplate(int id)
        {
            // Without this check the cast below would wrap a negative value, so -1 would be looked
            // up as 4294967295.
            if (id < 0)
            {
                Module.Log.Error("NPCDialogData.GetDialogTemplate can't find the template:" + id);
                return null;
            }
            // The value is zero or more here, so the cast keeps it; 7 stays 7.
            return GetDialogTemplate((uint)id);
        }
    }

    [Obfuscation(Exclude = true)]
    public class NPCDialogTemplate
    {
        public uint key
        {
            get { return ID; }
        }

        public uint ID;
        public string Info;
        public string Sound;
    }
}
