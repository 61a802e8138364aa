/*
 * Loads UI tab rows into a dictionary keyed by ushort ID and returns them by ID, logging an error
 * and returning null on a miss. Each TabOpenTemplate turns its semicolon-separated ActiveQuestID
 * text into QuestIDList only when SplitActiveQuestIDList is called. The IsSplit flag records
 * whether that split has run.
 */
using System.Collections.Generic;
using System;
using System.Reflection;

namespace Data
{
    public class TabOpenData : DataSource
    {
        static TabOpenData _instance = null;
        Dictionary<ushort, TabOpenTemplate> _datasheet = new Dictionary<ushort, TabOpenTemplate>();
        public Dictionary<ushort, TabOpenTemplate> datasheet
        {
            get { return _datasheet; }
        }

        public TabOpenData()
        {
        }

        public static TabOpenData Instance()
        {
            if (_instance == null)
            {
                _instance = new TabOpenData();
            }

            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/UI_Tag.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, TabOpenTemplate>(_datasheet);
        }

        /// <summary>
        /// On a miss, TryGetValue leaves template null, which is logged and returned.
        /// </summary>
        public TabOpenTemplate GetTabTemplate(ushort id)
        {
            TabOpenTemplate template;
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("TabOpenData.GetTabTemplate can't find the template:" + id);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
    public class TabOpenTemplate
    {
        public ushort key
        {
            get { return ID; }
        }

        public ushort ID;
        public ushort UI;
        public ushort TagID;
        public ushort ButtonType;
        public ushort ButtonID;
        public string Icon;
        public ushort ActiveLevel;

        /// <summary>
        /// Set true when SplitActiveQuestIDList finishes, even if no ID was parsed.
        /// </summary>
        public bool IsSplit;
        public string ActiveQuestID;
        /// <summary>
        /// Null until SplitActiveQuestIDList runs; each run replaces it with a new list.
        /// </summary>
        public List<ushort> QuestIDList;

        public void SplitActiveQuestIDList()
        {
            // ActiveQuestID must not be null, because Split runs outside the try.
            string[] strIDList = ActiveQuestID.Split(new char[] { ';' });
            QuestIDList = new List<ushort>();
            ushort assetID;
            foreach (string assetIDStr in strIDList)
            {
                if (string.IsNullOrEmpty(assetIDStr))
                    continue;
                // Each token gets its own try, so a bad token is logged and skipped while the rest
                // are still parsed: "101;x;205" gives [101, 205].
                try
                {
                    assetID = ushort.Parse(assetIDStr);
                    // Zero IDs are dropped.
                    if (assetID == 0)
                        continue;
                    QuestIDList.Add(assetID);
                    IsSplit = true;
                }
                catch (Exception e)
                {
                    Module.Log.Error(" TabOpenTemplate.GetActiveQuestIDList :" + e.Message);
                }
            }
            IsSplit = true;
        }
    }
}
