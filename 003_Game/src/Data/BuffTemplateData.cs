/*
 * Loads the buff table from its CSV into a dictionary keyed by BUFFID. The instance is created on
 * first use and filled by LoadData. GetBuffTemplate returns the row, or logs an error and returns
 * null.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// The buffs keyed by BUFFID.
    /// </summary>
    public class BuffTemplateData : DataSource
    {
        /// <summary>
        /// Created on the first Instance call and shared afterwards.
        /// </summary>
        static BuffTemplateData _instance = null;
        private Dictionary<ushort, BuffTemplate> _datasheet = new Dictionary<ushort, BuffTemplate>();

        public static BuffTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new BuffTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Buff_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, BuffTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public BuffTemplate GetBuffTemplate(ushort id)
        {
            BuffTemplate template;
            // On a miss template stays null, which triggers the error log.
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("BuffTemplateData.GetBuffTemplate can't find the template:" + id);
            }
            return template;
        }
    }

    public class BuffTemplate : TELNERIO.Common.BuffDef.BuffTemplate
    {
        public ushort key
        {
            // Matches the ushort dictionary key that GetBuffTemplate looks up.
            get { return BUFFID; }
        }
    }
}
