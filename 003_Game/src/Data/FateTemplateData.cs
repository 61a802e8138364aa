/*
 * Loads the fate rows from the fate CSV into a dictionary behind one lazily created shared
 * instance, and adds a display name and an icon to each row. LoadFile reads the file, LoadData
 * fills the table, GetFateTemplate looks rows up by fate ID, and IsLowLevelFate compares a row's
 * quality with a limit.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// The fates keyed by FateID.
    /// </summary>
    public class FateTemplateData : DataSource
    {
        static FateTemplateData _instance = null;
        private Dictionary<ushort, FateTemplate> _datasheet = new Dictionary<ushort, FateTemplate>();

        public static FateTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new FateTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Fate_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, FateTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public FateTemplate GetFateTemplate(ushort id)
        {
            FateTemplate template;
            // A miss leaves template null, which triggers the log below.
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("FateTemplateData.GetFateTemplate can't find the template:" + id);
            }
            return template;
        }
    }

    public class FateTemplate : TELNERIO.Common.FateDef.FateTemplate
    {
        public string Name;
        public string Icon;

        public ushort key
        {
            get { return FateID; }
        }

        /// <summary>
        /// True for a fate of the given quality or below.
        /// </summary>
        public bool IsLowLevelFate(int quality)
        {
            // The comparison is inclusive: with Quality 2, a limit of 2 or 3 gives true and a
            // limit of 1 gives false.
            return Quality <= quality;
        }
    }
}
