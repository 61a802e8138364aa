/*
 * Keeps the loading tips from the loading CSV as an unkeyed list behind one lazily created shared
 * instance; LoadFile reads the file, LoadData fills the list, and RandomText draws one tip per
 * call.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// The tips shown while a map loads.
    /// </summary>
    public class LoadingData : DataSource
    {
        static LoadingData _instance = null;
        private List<LoadingTemplate> _datasheet = new List<LoadingTemplate>();

        public LoadingData()
        {

        }

        public static LoadingData Instance()
        {
            if (_instance == null)
            {
                _instance = new LoadingData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Public_Loading.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<LoadingTemplate>(_datasheet);
        }

        /// <summary>
        /// One tip picked at random; an empty table gives an empty string.
        /// </summary>
        public string RandomText()
        {
            if (_datasheet.Count == 0)
            {
                return string.Empty;
            }
            // Unity's integer Random.Range excludes its upper bound, so the index falls in 0 to
            // Count − 1; with three tips it is 0, 1 or 2.
            LoadingTemplate template = _datasheet[UnityEngine.Random.Range(0, _datasheet.Count)];
            // A row with no text still yields an empty string rather than null.
            return template.Text ?? string.Empty;
        }
    }

    [Obfuscation(Exclude = true)]
    public class LoadingTemplate
    {
        public string Text;
    }
}
