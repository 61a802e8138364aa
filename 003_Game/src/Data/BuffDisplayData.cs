/*
 * Loads the buff display table from its CSV into a dictionary keyed by buff template ID. Like the
 * other tables, it is created on first use and filled by LoadData. GetBuffDisplay returns one row,
 * or null after logging an error.
 */
using System.Collections.Generic;
using TELNERIO.Common.BuffDef;

namespace Data
{
    /// <summary>
    /// The effect and action shown for each buff, keyed by buff template ID.
    /// </summary>
    public class BuffDisplayData : DataSource
    {
        /// <summary>
        /// Created on the first Instance call and shared afterwards.
        /// </summary>
        static BuffDisplayData _instance = null;
        private Dictionary<ushort, BuffDisplay> _datasheet = new Dictionary<ushort, BuffDisplay>();

        public static BuffDisplayData Instance()
        {
            if (_instance == null)
            {
                _instance = new BuffDisplayData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Buff_Display.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, BuffDisplay>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public BuffDisplay GetBuffDisplay(ushort buffTemplateID)
        {
            BuffDisplay template;
            // On a miss template stays null, which is the case logged below.
            _datasheet.TryGetValue(buffTemplateID, out template);
            if (template == null)
            {
                Module.Log.Error("BuffDisplayData.GetBuffDisplay can't find the template:" + buffTemplateID);
            }
            return template;
        }
    }

    public class BuffDisplay : BuffDisplayInfo
    {
        public ushort key
        {
            // Keys each row by its BuffTemplateID, the same ID that GetBuffDisplay takes.
            get { return BuffTemplateID; }
        }
    }
}
