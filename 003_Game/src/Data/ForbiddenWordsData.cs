using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// The words that names and chat may not hold, in table order.
    /// </summary>
    public class ForbiddenWordsData : DataSource
    {
        static ForbiddenWordsData _instance = null;
        private List<ForbiddenWordsTemplate> _datasheet = new List<ForbiddenWordsTemplate>();

        public ForbiddenWordsData()
        {

        }

        public static ForbiddenWordsData Instance()
        {
            if (_instance == null)
            {
                _instance = new ForbiddenWordsData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Public_ForbiddenWords.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ForbiddenWordsTemplate>(_datasheet);
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<ForbiddenWordsTemplate> GetData()
        {
            return _datasheet;
        }
    }

    [Obfuscation(Exclude = true)]
    public class ForbiddenWordsTemplate
    {
        public string Words;
    }
}
