/*
 * Loads the chant table from its CSV into a dictionary keyed by ChantID. It is created once on
 * first use and filled by LoadData. GetChantTemplate returns a row, or logs an error and returns
 * null. The table's template adds a check for whether a chant is of the channel type.
 */
using System.Collections.Generic;
using TELNERIO.Common.ChantDef;

namespace Data
{
    /// <summary>
    /// Chants keyed by ChantID, the ID of the skill that chants.
    /// </summary>
    public class ChantTemplateData : DataSource
    {
        /// <summary>
        /// Created on the first Instance call and shared afterwards.
        /// </summary>
        static ChantTemplateData _instance = null;
        private Dictionary<ushort, ChantTemplate> _datasheet = new Dictionary<ushort, ChantTemplate>();

        public static ChantTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new ChantTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Chant_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, ChantTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public ChantTemplate GetChantTemplate(ushort id)
        {
            ChantTemplate template;
            // On a miss template stays null, which is the case logged below.
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("ChantTemplateData.GetChantTemplate can't find the template:" + id);
            }
            return template;
        }
    }

    public class ChantTemplate : TELNERIO.Common.ChantDef.ChantTemplate
    {
        public ushort key
        {
            get { return ChantID; }
        }

        /// <summary>
        /// True only when ChantType equals ChantType.CHANNEL; any other chant type gives false.
        /// </summary>
        public bool IsChannel()
        {
            return ChantType == TELNERIO.Common.ChantDef.ChantType.CHANNEL;
        }
    }
}
