/*
 * Loads, per item ID, up to five places the item can be obtained from the item source CSV, behind
 * one lazily created shared instance. LoadFile reads the file and LoadData fills the table with
 * the five raw panel and text columns; Init then turns each row's used columns into a compact
 * list, so data stays empty until Init has run. GetSourceTemplate looks rows up by item ID.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Where each item can be obtained: up to five panels with a line of text each, keyed by item
    /// ID.
    /// </summary>
    public class ItemSourceData : DataSource
    {
        static ItemSourceData _instance = null;
        private Dictionary<uint, ItemSourceTemplate> _datasheet = new Dictionary<uint, ItemSourceTemplate>();

        public ItemSourceData()
        {

        }

        public static ItemSourceData Instance()
        {
            if (_instance == null)
            {
                _instance = new ItemSourceData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Item_Source.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, ItemSourceTemplate>(_datasheet);
        }

        /// <summary>
        /// Gathers each row's used slots (PanelID not 0) into its source list.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Must follow LoadData, since it only walks rows already in _datasheet.
            foreach (var pair in _datasheet)
            {
                pair.Value.BuildSourceList();
            }
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public ItemSourceTemplate GetSourceTemplate(uint itemID)
        {
            ItemSourceTemplate template;
            _datasheet.TryGetValue(itemID, out template);
            if (template == null)
            {
                Module.Log.Error("ItemSourceData.GetSourceTemplate can't find the template:" + itemID);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
    public class ItemSourceTemplate
    {
        public class SourceItem
        {
            /// <summary>
            /// The position in the template's source list.
            /// </summary>
            public int itemIndex;
            public ushort PanelID;
            public string Desc;
        }

        public uint key
        {
            get { return ItemID; }
        }

        public uint ItemID;
        public ushort PanelID1;
        public string Desc1;
        public ushort PanelID2;
        public string Desc2;
        public ushort PanelID3;
        public string Desc3;
        public ushort PanelID4;
        public string Desc4;
        public ushort PanelID5;
        public string Desc5;

        /// <summary>
        /// Holds only the used slots, in column order; rebuilt by BuildSourceList.
        /// </summary>
        public List<SourceItem> data = new List<SourceItem>();

        public void BuildSourceList()
        {
            // Clearing first means a second Init rebuilds the list rather than appending
            // duplicates.
            data.Clear();
            AddSource(PanelID1, Desc1);
            AddSource(PanelID2, Desc2);
            AddSource(PanelID3, Desc3);
            AddSource(PanelID4, Desc4);
            AddSource(PanelID5, Desc5);
        }

        private void AddSource(ushort panelID, string desc)
        {
            // Panel 0 marks an unused slot; its text is dropped even if set.
            if (panelID == 0)
            {
                return;
            }
            SourceItem item = new SourceItem();
            // Taken before Add, so indices run 0, 1, 2 with no gaps: with PanelID1 0, PanelID2 12
            // and PanelID4 7, the list holds panel 12 at index 0 and panel 7 at index 1.
            item.itemIndex = data.Count;
            item.PanelID = panelID;
            item.Desc = desc;
            data.Add(item);
        }
    }
}
