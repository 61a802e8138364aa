using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Animation sequences keyed by action ID: the clip, its fade length and priority.
    /// </summary>
    public class AnimationData : DataSource
    {
        static AnimationData _instance = null;
        private Dictionary<int, AnimationTemplate> _datasheet = new Dictionary<int, AnimationTemplate>();

        /// <summary>
        /// Every sequence by ID.
        /// </summary>
        public Dictionary<int, AnimationTemplate> hbg
        {
            get { return _datasheet; }
        }

        public static AnimationData Instance()
        {
            if (_instance == null)
            {
                _instance = new AnimationData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Animation_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<int, AnimationTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null; animation 0 is none (an NPC_Display UI_ACT
        /// that names no talk animation) and has no row to miss.
        /// </summary>
        public AnimationTemplate GetAnimationTemplate(int id)
        {
            AnimationTemplate template;
            _datasheet.TryGetValue(id, out template);
            if (template == null && id != 0)
            {
                Module.Log.Error("AnimationData.GetAnimationTemplate can't find the template:" + id);
            }
            return template;
        }
    }

    public class AnimationTemplate
    {
        public int key
        {
            get { return ID; }
        }

        public int ID;
        public string AnimationName;
        public float FadeLength;
        public int Priority;
    }
}
