/*
 * Loads the martial-art copy table from its CSV into a dictionary keyed by CopyTargetID. It is
 * created once on first use and filled by LoadData. GetCopyTemplate looks up a skill's base ID.
 * Callers can also read the whole dictionary through data.
 */
using System.Collections.Generic;
using TELNERIO.Common.MartialArtCopyDef;

namespace Data
{
    /// <summary>
    /// Copyable martial arts, keyed by the base ID of the skill copied (CopyTargetID).
    /// </summary>
    public class CopyTemplateData : DataSource
    {
        /// <summary>
        /// Created on the first Instance call and shared afterwards.
        /// </summary>
        static CopyTemplateData _instance = null;
        private Dictionary<ushort, CopyTemplate> _datasheet = new Dictionary<ushort, CopyTemplate>();

        /// <summary>
        /// Returns the live dictionary, not a copy.
        /// </summary>
        public Dictionary<ushort, CopyTemplate> data
        {
            get { return _datasheet; }
        }

        public static CopyTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new CopyTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/MartialArt_Copy.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, CopyTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing skill returns null, logging an error when showError is set.
        /// </summary>
        public CopyTemplate GetCopyTemplate(ushort skillBaseID, bool showError = true)
        {
            CopyTemplate template;
            _datasheet.TryGetValue(skillBaseID, out template);
            // Passing showError false lets a caller check whether a skill can be copied without
            // the miss being logged as an error.
            if (template == null && showError)
            {
                Module.Log.Error("CopyTemplateData.GetCopyTemplate can't find the template:" + skillBaseID);
            }
            return template;
        }
    }

    public class CopyTemplate : MartialArtCopyTemplate
    {
        public ushort key
        {
            // Keys each row by the base ID of the skill it copies, the same ID GetCopyTemplate
            // takes.
            get { return CopyTargetID; }
        }
    }
}
