using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Tutorial tips keyed by ID; NextID chains them, 0 ends a chain.
    /// </summary>
    public class TutorialTipsData : DataSource
    {
        static TutorialTipsData _instance = null;
        private Dictionary<int, TutorialTipsTemplate> _datasheet = new Dictionary<int, TutorialTipsTemplate>();

        public Dictionary<int, TutorialTipsTemplate> tipsTemplates
        {
            get { return _datasheet; }
        }

        public static TutorialTipsData Instance()
        {
            if (_instance == null)
            {
                _instance = new TutorialTipsData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Tutorial_Tips.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<int, TutorialTipsTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public TutorialTipsTemplate GetTipsTemplate(int id)
        {
            TutorialTipsTemplate template;
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("TutorialTipsData.GetTipsTemplate can't find the template:" + id);
            }
            return template;
        }
    }

    /// <summary>
    /// One tip: the control it points at (FormName is the dialog, ControlPath the control in it),
    /// its text, view (GIF) and margins.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class TutorialTipsTemplate
    {
        /// <summary>
        /// Dictionary key; must stay equal to ID.
        /// </summary>
        public int key
        {
            get { return ID; }
        }

        public int ID;
        public int NextID;
        public int CompleteTrigger;
        public string FormName;
        public string ControlPath;
        public string GIF;
        public string Text;
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
        public bool IsConstraint;

        /// <summary>
        /// Whether a control path names the tip's control: the same path, or one of the two
        /// ending in the other after a '/'.
        /// </summary>
        public bool IsAboutControl(string path)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(ControlPath))
            {
                return false;
            }
            return path == ControlPath || path.EndsWith("/" + ControlPath) || ControlPath.EndsWith("/" + path);
        }
    }
}
