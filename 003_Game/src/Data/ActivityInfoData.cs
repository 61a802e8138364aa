using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Texts, picture and rewards of the activity entrances, keyed by ID.
    /// </summary>
    public class ActivityInfoData : DataSource
    {
        static ActivityInfoData _instance = null;
        private Dictionary<ushort, ActivityInfoTemplate> _datasheet = new Dictionary<ushort, ActivityInfoTemplate>();

        public static ActivityInfoData Instance()
        {
            if (_instance == null)
            {
                _instance = new ActivityInfoData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Activity_Info.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, ActivityInfoTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public ActivityInfoTemplate GetActivityInfoTemplate(ushort id)
        {
            ActivityInfoTemplate template;
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("ActivityInfoData.GetActivityInfoTemplate can't find the template:" + id);
            }
            return template;
        }

        /// <summary>
        /// Drops every parsed reward list, so each is parsed again from LootItem on next use.
        /// </summary>
        public void RefreshAllLoot()
        {
            foreach (ActivityInfoTemplate template in _datasheet.Values)
            {
                template.RefreshLoot();
            }
        }
    }

    public class ActivityInfoTemplate
    {
        public ushort key
        {
            get { return (ushort)ID; }
        }

        /// <summary>An int: the result dialogs carry it as their user data and read it back as one.</summary>
        public int ID;
        public string Name;
        public string Title;
        public string Rule;
        public string Desc;
        public string Picture;
        public float PictureScale;
        /// <summary>
        /// Non-zero for a boss activity, whose picture is a model instead.
        /// </summary>
        public ushort Boss;
        /// <summary>
        /// Entrance map and instance the boss link travels to.
        /// </summary>
        public ushort JoinID;
        public uint InstID;
        /// <summary>
        /// Reward item IDs separated by ';'.
        /// </summary>
        public string LootItem;

        private List<ushort> _lootItemID;

        public bool IsBoss()
        {
            return Boss != 0;
        }

        /// <summary>
        /// Pieces that are not item IDs are skipped.
        /// </summary>
        public List<ushort> GetLootItemID()
        {
            if (_lootItemID == null)
            {
                _lootItemID = new List<ushort>();
                if (!string.IsNullOrEmpty(LootItem))
                {
                    foreach (string piece in LootItem.Split(';'))
                    {
                        ushort itemID;
                        if (ushort.TryParse(piece, out itemID))
                        {
                            _lootItemID.Add(itemID);
                        }
                    }
                }
            }
            return _lootItemID;
        }

        public void RefreshLoot()
        {
            _lootItemID = null;
        }
    }
}
