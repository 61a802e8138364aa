using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Titles keyed by TitleID.
    /// </summary>
    public class TitleTemplateData : DataSource
    {
        static TitleTemplateData _instance = null;
        private Dictionary<ushort, TitleTemplate> _datasheet = new Dictionary<ushort, TitleTemplate>();

        public static TitleTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new TitleTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Title_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, TitleTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public TitleTemplate GetTitleTemplate(ushort id)
        {
            TitleTemplate template;
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("TitleTemplateData.GetTitleTemplate can't find the template:" + id);
            }
            return template;
        }
    }

    /// <summary>
    /// The protocol's title row, with the picture shown over the head and its height.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class TitleTemplate : TELNERIO.Common.TitleDef.TitleTemplate
    {
        public string Picture;
        public float HeightValue;

        /// <summary>
        /// Dictionary key; must stay equal to TitleID.
        /// </summary>
        public ushort key
        {
            get { return TitleID; }
        }
    }
}
