/*
 * Loads UI unlock limits keyed by ushort ID. Each UILimitTemplate decides through IsOpen whether
 * the main player meets its level and quest requirements. ReqQuest is a semicolon-separated list
 * of quest IDs, parsed once on first need by InitQuest and cached in _requireQuest. IsOpen reads
 * player level and quest completion from World singletons and returns false whenever the main
 * player is not valid.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using World;

namespace Data
{
    public class UILimitData : DataSource
    {
        static UILimitData _instance = null;
        Dictionary<ushort, UILimitTemplate> _datasheet = new Dictionary<ushort, UILimitTemplate>();

        public UILimitData()
        {
        }

        public static UILimitData Instance()
        {
            if (_instance == null)
            {
                _instance = new UILimitData();
            }

            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/UI_Limit.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, UILimitTemplate>(_datasheet);
        }

        /// <summary>
        /// Logs an error and returns null for an unknown id.
        /// </summary>
        public UILimitTemplate GetLimitTemplate(ushort id)
        {
            UILimitTemplate template;
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("UILimitData.GetLimitTemplate can't find the id:" + id);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
    public class UILimitTemplate
    {
        public ushort key
        {
            get { return ID; }
        }

        public ushort ID;
        public ushort ReqLevel;
        public string ReqQuest;
        private bool _isInit = false;
        private List<ushort> _requireQuest;

        /// <summary>
        /// Parses ReqQuest on the first read and then returns the cached list.
        /// </summary>
        public List<ushort> questData
        {
            get
            {
                if (!_isInit)
                {
                    InitQuest();
                }
                return _requireQuest;
            }
        }

        /// <summary>
        /// The level check comes first: ReqLevel 30 with a level-25 player returns false before any
        /// quest is looked at.
        /// </summary>
        public bool IsOpen()
        {
            if (!World.AoI.MainPlayer.isValid)
            {
                return false;
            }
            if (ReqLevel > World.AoI.MainPlayer.Instance().GetLevel())
            {
                return false;
            }
            if (!_isInit)
            {
                InitQuest();
            }

            // An empty quest list opens the limit; otherwise finishing any one listed quest is
            // enough, not all of them.
            bool openLimit = _requireQuest.Count == 0;
            foreach (ushort questID in _requireQuest)
            {
                if (WorldSingleton<QuestDataManager>.Instance().IsQuestFinish(questID))
                {
                    openLimit = true;
                    break;
                }
            }
            if (!openLimit)
            {
                return false;
            }
            return true;
        }

        private void InitQuest()
        {
            if (_isInit)
                return;
            // Set before parsing, so a failure is not retried on later calls.
            _isInit = true;
            _requireQuest = new List<ushort>();
            // Split and Parse share one try. A null ReqQuest, or a token that fails to parse such
            // as an empty one, is logged and stops parsing, keeping the IDs gathered so far. If
            // that leaves the list empty, IsOpen passes the quest check.
            try
            {
                string[] questArray = ReqQuest.Split(new char[] { ';' });
                ushort questID = 0;
                foreach (string id in questArray)
                {
                    questID = ushort.Parse(id);
                    // Zero IDs are dropped.
                    if (questID == 0)
                        continue;
                    _requireQuest.Add(questID);
                }
            }
            catch(Exception e)
            {
                Module.Log.Error("UILimitTemplate.InitQuest " + e.Message);
            }
        }
    }
}
