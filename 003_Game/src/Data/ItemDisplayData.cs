/*
 * Display rows are read from Item_Display.csv into one dictionary held by a single shared
 * instance, and GetItemDisplay looks them up by item type ID. On a miss it logs an error and
 * returns null, so callers must check the result.
 */
using System.Collections.Generic;
using TELNERIO.Common.ItemDef;

namespace Data
{
    /// <summary>
    /// The male and female models of items worn on the body, keyed by item type ID.
    /// </summary>
    public class ItemDisplayData : DataSource
    {
        static ItemDisplayData _instance = null;
        private Dictionary<uint, ItemDisplay> _datasheet = new Dictionary<uint, ItemDisplay>();

        public ItemDisplayData()
        {

        }

        public static ItemDisplayData Instance()
        {
            // The instance is built on the first call and returned unchanged afterwards, whether
            // or not its data has been loaded yet.
            if (_instance == null)
            {
                _instance = new ItemDisplayData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Item_Display.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, ItemDisplay>(_datasheet);
        }

        public ItemDisplay GetItemDisplay(uint itemTypeID)
        {
            ItemDisplay display;
            // TryGetValue leaves display null on a miss, so the null check below catches every
            // missing ID.
            _datasheet.TryGetValue(itemTypeID, out display);
            if (display == null)
            {
                Module.Log.Error("ItemDisplayData.GetItemDisplay can't find the template:" + itemTypeID);
            }
            return display;
        }
    }

    public class ItemDisplay : ItemDisplayInfo
    {
        /// <summary>
        /// Returns ItemTypeID, the same value GetItemDisplay looks rows up by.
        /// </summary>
        public uint key
        {
            get { return ItemTypeID; }
        }
    }
}
