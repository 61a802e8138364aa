/*
 * Loads the auto-battle tutorial table from its CSV into a dictionary keyed by map ID. The table
 * is created lazily as a shared instance, and LoadData fills it. After that, callers either look
 * up one map or read the whole dictionary.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Maps suggested for auto-battle, keyed by map ID, each for a range of role levels.
    /// </summary>
    public class AuxBotTutorialData : DataSource
    {
        /// <summary>
        /// Created on the first Instance call and shared afterwards.
        /// </summary>
        static AuxBotTutorialData _instance = null;
        private Dictionary<ushort, AuxBotTutorialTemplate> _datasheet = new Dictionary<ushort, AuxBotTutorialTemplate>();

        /// <summary>
        /// Hands out the live dictionary, not a copy, so whatever a caller adds or removes changes
        /// what GetAuxBotTemplate finds.
        /// </summary>
        public Dictionary<ushort, AuxBotTutorialTemplate> dataTemplateList
        {
            get { return _datasheet; }
        }

        public static AuxBotTutorialData Instance()
        {
            if (_instance == null)
            {
                _instance = new AuxBotTutorialData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/AuxBot_Tutorial.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, AuxBotTutorialTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing map logs an error and returns null.
        /// </summary>
        public AuxBotTutorialTemplate GetAuxBotTemplate(ushort mapID)
        {
            AuxBotTutorialTemplate template;
            // On a miss template stays null, which triggers the log below.
            _datasheet.TryGetValue(mapID, out template);
            if (template == null)
            {
                Module.Log.Error("AuxBotTutorialData.GetAuxBotTemplate can't find the template:" + mapID);
            }
            return template;
        }
    }

    public class AuxBotTutorialTemplate
    {
        public ushort key
        {
            // Matches the dictionary key type, so each row is keyed by its MapID.
            get { return MapID; }
        }

        public ushort MapID;
        public ushort LevelMin;
        public ushort LevelMax;
    }
}
