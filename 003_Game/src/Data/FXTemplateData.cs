/*
 * Maps effect IDs to effect names from the effect CSV, through one lazily created shared instance;
 * LoadFile reads the file, LoadData fills the table, and GetFXName returns the whole row, whose
 * FXName field carries the name.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Effects the server asks the client to play, keyed by effect ID.
    /// </summary>
    public class FXTemplateData : DataSource
    {
        static FXTemplateData _instance = null;
        private Dictionary<uint, FXTemplate> _datasheet = new Dictionary<uint, FXTemplate>();

        public static FXTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new FXTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/FX_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, FXTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public FXTemplate GetFXName(uint id)
        {
            FXTemplate template;
            // A miss leaves template null, so the error below fires and null reaches the caller,
            // who must check it before reading FXName.
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("FXTemplateData.GetFXName can't find the template:" + id);
            }
            return template;
        }
    }

    public class FXTemplate
    {
        public uint key
        {
            // Returns ID, the value GetFXName looks rows up by.
            get { return ID; }
        }

        public uint ID;
        public string FXName;
    }
}
