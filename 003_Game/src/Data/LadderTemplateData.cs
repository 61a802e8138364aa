using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Ladder ranks with their guards and rewards, keyed by QualifyingID (the rank).
    /// </summary>
    public class LadderTemplateData : DataSource
    {
        static LadderTemplateData _instance = null;
        private Dictionary<uint, LadderTemplate> _datasheet = new Dictionary<uint, LadderTemplate>();

        public LadderTemplateData()
        {

        }

        public static LadderTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new LadderTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Ladder_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, LadderTemplate>(_datasheet);
        }

        /// <summary>
        /// A miss returns null, logged as an error when isLog is true.
        /// </summary>
        public LadderTemplate GetLadderTemplate(uint id, bool isLog = true)
        {
            LadderTemplate template;
            _datasheet.TryGetValue(id, out template);
            if (template == null && isLog)
            {
                Module.Log.Error("LadderTemplateData.GetLadderTemplate can't find the template:" + id);
            }
            return template;
        }
    }

    public class LadderTemplate : TELNERIO.Common.Ladder.LadderTemplate
    {
        /// <summary>
        /// The combat value shown for the rank's guard NPC.
        /// </summary>
        public uint NPCCombatValue;

        public uint key
        {
            get { return QualifyingID; }
        }
    }
}
