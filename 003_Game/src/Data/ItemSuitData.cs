/*
 * Loads equipment suit rows from the suit CSV into a flat list behind one lazily created shared
 * instance, then groups them so a suit's tiers can be fetched together. LoadFile reads the file,
 * LoadData fills the list, and Init puts each row into a group keyed by suit ID and suit type
 * packed into one uint, so lookups before Init find nothing. Group rows are reached by index, and
 * each row lists its three properties on demand.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Equipment suit bonuses, grouped by suit ID and suit type (the attach star ID); a group holds
    /// its tiers in table order.
    /// </summary>
    public class ItemSuitData : DataSource
    {
        static ItemSuitData _instance = null;
        /// <summary>
        /// Rows in file order, with no key; grouping happens in Init.
        /// </summary>
        private List<ItemSuitTemplate> _datasheet = new List<ItemSuitTemplate>();
        private Dictionary<uint, ItemSuitGroup> _groups = new Dictionary<uint, ItemSuitGroup>();

        public ItemSuitData()
        {

        }

        public static ItemSuitData Instance()
        {
            if (_instance == null)
            {
                _instance = new ItemSuitData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Item_Suit.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ItemSuitTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            // Clearing lets Init run again without adding every row to its group a second time.
            _groups.Clear();
            foreach (ItemSuitTemplate template in _datasheet)
            {
                uint groupKey = MakeKey(template.SuitID, template.SuitTypeID);
                ItemSuitGroup group;
                if (!_groups.TryGetValue(groupKey, out group))
                {
                    group = new ItemSuitGroup();
                    _groups.Add(groupKey, group);
                }
                // Rows append in list order, so index 0 of a group is its first row in the table;
                // two identical rows both stay.
                group.ItemSuitList.Add(template);
            }
        }

        /// <summary>
        /// A missing group logs an error and returns null.
        /// </summary>
        public ItemSuitGroup GetItemSuitGroup(ushort suitID, ushort suitTypeID)
        {
            ItemSuitGroup group;
            _groups.TryGetValue(MakeKey(suitID, suitTypeID), out group);
            if (group == null)
            {
                Module.Log.Error("ItemSuitData.GetItemSuitGroup can't find the group:" + suitID + " type:" + suitTypeID);
            }
            return group;
        }

        private static uint MakeKey(ushort suitID, ushort suitTypeID)
        {
            // Suit ID in the high 16 bits, suit type in the low 16: suit 2, type 1 gives 131073.
            return ((uint)suitID << 16) | suitTypeID;
        }
    }

    public class ItemSuitGroup
    {
        public List<ItemSuitTemplate> ItemSuitList = new List<ItemSuitTemplate>();

        /// <summary>
        /// An index out of range returns null.
        /// </summary>
        public ItemSuitTemplate GetSuitTemplateByIndex(int index)
        {
            // Guards both ends, so callers may step past the last tier and just get null.
            if (index < 0 || index >= ItemSuitList.Count)
            {
                return null;
            }
            return ItemSuitList[index];
        }
    }

    public class ItemSuitTemplate : TELNERIO.Common.ItemSuitDef.ItemSuitTemplate
    {
        private List<ItemSuitProperty> _properties;

        /// <summary>
        /// The three property slots in order, built on first call; the list is shared.
        /// </summary>
        public List<ItemSuitProperty> GetAllProperty()
        {
            // Built once from the field values at that moment, so later changes to those fields
            // don't reach the list; all three slots are added unconditionally.
            if (_properties == null)
            {
                _properties = new List<ItemSuitProperty>();
                _properties.Add(new ItemSuitProperty(PropertyType1, PropertyValue1, PropertyText1));
                _properties.Add(new ItemSuitProperty(PropertyType2, PropertyValue2, PropertyText2));
                _properties.Add(new ItemSuitProperty(PropertyType3, PropertyValue3, PropertyText3));
            }
            return _properties;
        }
    }

    public class ItemSuitProperty
    {
        public ushort PropertyType;
        public int PropertyValue;
        public string PropertyText;

        public ItemSuitProperty(ushort type, int value, string text)
        {
            PropertyType = type;
            PropertyValue = value;
            PropertyText = text;
        }
    }
}
