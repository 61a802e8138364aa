using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// The local reminders scheduled while the game is paused, in table order.
    /// </summary>
    public class NotificationData : DataSource
    {
        static NotificationData _instance = null;
        private List<NotificationTemplate> _datasheet = new List<NotificationTemplate>();

        public NotificationData()
        {

        }

        public static NotificationData Instance()
        {
            if (_instance == null)
            {
                _instance = new NotificationData();
            }
            return _instance;
        }

        /// <summary>
        /// The live list of reminders.
        /// </summary>
        public List<NotificationTemplate> ࢃ
        {
            get { return _datasheet; }
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Public_Notification.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<NotificationTemplate>(_datasheet);
        }
    }

    [Obfuscation(Exclude = true)]
    public class NotificationTemplate
    {
        public int ID;
        public string Title;
        public string Content;
        /// <summary>
        /// 1 repeats daily and 2 weekly; PushTime is the second of the day or of the week.
        /// </summary>
        public int PushType;
        public int PushTime;
    }
}
