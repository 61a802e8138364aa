/*
 * Stores equipment improve rows from the improve CSV in a dictionary keyed by one uint packed from
 * item class and improve level, behind one lazily created shared instance. LoadFile reads the
 * file, LoadData fills the table, and GetImproveTemplate packs its two arguments with the same
 * MakeKey the rows use.
 */
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Improve levels of equipment, keyed by item subclass and improve level.
    /// </summary>
    public class ItemImproveData : DataSource
    {
        static ItemImproveData _instance = null;
        private Dictionary<uint, ItemImproveTemplate> _datasheet = new Dictionary<uint, ItemImproveTemplate>();

        public ItemImproveData()
        {

        }

        public static ItemImproveData Instance()
        {
            if (_instance == null)
            {
                _instance = new ItemImproveData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Item_Improve.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, ItemImproveTemplate>(_datasheet);
        }

        /// <summary>
        /// A miss returns null, logged as an error when isLog is true.
        /// </summary>
        public ItemImproveTemplate GetImproveTemplate(ushort itemClass, ushort level, bool isLog = true)
        {
            ItemImproveTemplate template;
            _datasheet.TryGetValue(ItemImproveTemplate.MakeKey(itemClass, level), out template);
            // With isLog false a miss returns null without logging, so a caller can test whether a
            // level exists.
            if (template == null && isLog)
            {
                Module.Log.Error("ItemImproveData.GetImproveTemplate can't find the template:" + itemClass + " level:" + level);
            }
            return template;
        }
    }

    public class ItemImproveTemplate : TELNERIO.Common.ItemImproveDef.ItemImproveTemplate
    {
        public uint key
        {
            get { return MakeKey(Class, Level); }
        }

        public static uint MakeKey(ushort itemClass, ushort level)
        {
            // Class fills the high 16 bits and level the low 16, so each pair gets its own key:
            // class 3, level 5 gives 3 × 65536 + 5 = 196613.
            return ((uint)itemClass << 16) | level;
        }
    }
}
