using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// How each accurate push is shown: its picture and the model or item previewed, keyed by the
    /// display ID the rule carries.
    /// </summary>
    public class AccuratePushDisplayData : DataSource
    {
        static AccuratePushDisplayData _instance = null;
        private Dictionary<uint, PushDisplayTemplate> _datasheet = new Dictionary<uint, PushDisplayTemplate>();

        public static AccuratePushDisplayData Instance()
        {
            if (_instance == null)
            {
                _instance = new AccuratePushDisplayData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/AccuratePush_Display.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, PushDisplayTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public PushDisplayTemplate GetPushDisplayByID(uint id)
        {
            PushDisplayTemplate template;
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("AccuratePushDisplayData.GetPushDisplayByID can't find the template:" + id);
            }
            return template;
        }
    }

    public class PushDisplayTemplate
    {
        public uint key
        {
            get { return ID; }
        }

        public uint ID;
        public string Picture;
        /// <summary>
        /// Model resource shown when the main player's avatar is not used.
        /// </summary>
        public string Resource;
        /// <summary>
        /// Item put on the main player's avatar when ShowRoleAvatar is set.
        /// </summary>
        public uint ItemID;
        public ushort ShowRoleAvatar;
        public ushort HideModel;

        public bool IsRoleShowAvatar()
        {
            return ShowRoleAvatar != 0;
        }

        public bool IsHideModel()
        {
            return HideModel != 0;
        }
    }
}
