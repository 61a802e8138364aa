using System.Collections.Generic;
using TELNERIO.Common.GameLevelDef;

namespace Data
{
    /// <summary>
    /// Game level templates keyed by type, level ID and mode (difficulty). Init groups them by
    /// type, then by level ID, each group holding its modes in ascending order.
    /// </summary>
    public class GameLevelTemplateData : DataSource
    {
        /// <summary>
        /// In the NORMAL type, mode 2 marks the couple levels; the other modes are team levels.
        /// </summary>
        public const ushort COUPLE_MODE = 2;

        static GameLevelTemplateData _instance = null;
        private Dictionary<uint, GameLevelTemplate> _datasheet = new Dictionary<uint, GameLevelTemplate>();
        private Dictionary<ushort, GameLevelTypeGroup> _typeGroups = new Dictionary<ushort, GameLevelTypeGroup>();

        public GameLevelTemplateData()
        {

        }

        public static GameLevelTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new GameLevelTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/GameLevel_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, GameLevelTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            _typeGroups.Clear();
            foreach (var pair in _datasheet)
            {
                GameLevelTemplate template = pair.Value;
                GameLevelTypeGroup typeGroup;
                if (!_typeGroups.TryGetValue(template.GameLevelType, out typeGroup))
                {
                    typeGroup = new GameLevelTypeGroup();
                    _typeGroups.Add(template.GameLevelType, typeGroup);
                }
                GameLevelModeGroup modeGroup;
                if (!typeGroup._dicGameLevel.TryGetValue(template.GameLevelID, out modeGroup))
                {
                    modeGroup = new GameLevelModeGroup();
                    typeGroup._dicGameLevel.Add(template.GameLevelID, modeGroup);
                }
                modeGroup._ListGameLevel.Add(template);
            }
            foreach (var typePair in _typeGroups)
            {
                foreach (var modePair in typePair.Value._dicGameLevel)
                {
                    modePair.Value._ListGameLevel.Sort((a, b) => a.GameLevelMode.CompareTo(b.GameLevelMode));
                }
            }
        }

        /// <summary>
        /// The tables hold no state of the role, so a logout leaves nothing to reset here.
        /// </summary>
        public void ResetData()
        {
        }

        /// <summary>
        /// A miss returns null, logged as an error when isLog is true.
        /// </summary>
        public GameLevelTemplate GetGameLevelTemplate(ushort type, ushort id, ushort mode, bool isLog = true)
        {
            GameLevelTemplate template;
            _datasheet.TryGetValue(GameLevelTemplate.CalKey(type, id, mode), out template);
            if (template == null && isLog)
            {
                Module.Log.Error("GameLevelTemplateData.GetGameLevelTemplate can't find the template:" + type + " id:" + id + " mode:" + mode);
            }
            return template;
        }

        /// <summary>
        /// The first level of the type (lowest ID, then lowest mode) played on the map; a miss
        /// logs an error and returns null.
        /// </summary>
        public GameLevelTemplate GetGameLevelTemplate(ushort type, ushort mapID)
        {
            GameLevelTemplate found = null;
            foreach (var pair in _datasheet)
            {
                GameLevelTemplate template = pair.Value;
                if (template.GameLevelType == type && template.MapID == mapID && (found == null || template.key < found.key))
                {
                    found = template;
                }
            }
            if (found == null)
            {
                Module.Log.Error("GameLevelTemplateData.GetGameLevelTemplate can't find the map:" + mapID + " type:" + type);
            }
            return found;
        }

        /// <summary>
        /// The team mode of a NORMAL level: its first mode that is not the couple mode.
        /// </summary>
        public GameLevelTemplate GetTeamGameLevelTemplate(ushort id)
        {
            GameLevelModeGroup group = GetModeGroup(GLType.NORMAL, id);
            GameLevelTemplate template = group == null ? null : group.GetFirstNotModeTemplate(COUPLE_MODE);
            if (template == null)
            {
                Module.Log.Error("GameLevelTemplateData.GetTeamGameLevelTemplate can't find the template:" + id);
            }
            return template;
        }

        /// <summary>
        /// A missing type logs an error and returns null.
        /// </summary>
        public GameLevelTypeGroup GetGameLevelTypeGroup(ushort type)
        {
            GameLevelTypeGroup group;
            _typeGroups.TryGetValue(type, out group);
            if (group == null)
            {
                Module.Log.Error("GameLevelTemplateData.GetGameLevelTypeGroup can't find the type:" + type);
            }
            return group;
        }

        public GameLevelTypeGroup GetDramaGameLevelData()
        {
            return GetGameLevelTypeGroup(GLType.DRAMA);
        }

        /// <summary>
        /// The modes of a drama level; a miss logs an error and returns null.
        /// </summary>
        public GameLevelModeGroup GetDramaGameLevelModes(ushort id)
        {
            GameLevelModeGroup group = GetModeGroup(GLType.DRAMA, id);
            if (group == null)
            {
                Module.Log.Error("GameLevelTemplateData.GetDramaGameLevelModes can't find the level:" + id);
            }
            return group;
        }

        /// <summary>
        /// Whether the role property is the enter count limit of a material level.
        /// </summary>
        public bool IsMaterialLimitProperty(ushort propertyID)
        {
            return IsLimitProperty(GLType.Material, propertyID);
        }

        /// <summary>
        /// Whether the role property is the enter count limit of a daily level.
        /// </summary>
        public bool IsDailyLimitProperty(ushort propertyID)
        {
            return IsLimitProperty(GLType.DAILY, propertyID);
        }

        private bool IsLimitProperty(int type, ushort propertyID)
        {
            if (propertyID == 0)
            {
                return false;
            }
            foreach (var pair in _datasheet)
            {
                if (pair.Value.GameLevelType == type && pair.Value.LimitPropertyID == propertyID)
                {
                    return true;
                }
            }
            return false;
        }

        private GameLevelModeGroup GetModeGroup(int type, ushort id)
        {
            GameLevelTypeGroup typeGroup;
            GameLevelModeGroup modeGroup = null;
            if (_typeGroups.TryGetValue((ushort)type, out typeGroup))
            {
                typeGroup._dicGameLevel.TryGetValue(id, out modeGroup);
            }
            return modeGroup;
        }
    }

    /// <summary>
    /// The levels of one type by level ID.
    /// </summary>
    public class GameLevelTypeGroup
    {
        public Dictionary<ushort, GameLevelModeGroup> _dicGameLevel = new Dictionary<ushort, GameLevelModeGroup>();

        /// <summary>
        /// The same dictionary as _dicGameLevel.
        /// </summary>
        public Dictionary<ushort, GameLevelModeGroup> modes
        {
            get { return _dicGameLevel; }
        }
    }

    /// <summary>
    /// The modes of one level in ascending order.
    /// </summary>
    public class GameLevelModeGroup
    {
        public List<GameLevelTemplate> _ListGameLevel = new List<GameLevelTemplate>();

        public GameLevelTemplate GetFirstTemplate()
        {
            return _ListGameLevel.Count == 0 ? null : _ListGameLevel[0];
        }

        /// <summary>
        /// The index is the position among the modes (0 is the easiest); out of range gives null.
        /// </summary>
        public GameLevelTemplate GetTemplateByIndex(int index)
        {
            if (index < 0 || index >= _ListGameLevel.Count)
            {
                return null;
            }
            return _ListGameLevel[index];
        }

        public GameLevelTemplate GetFirstNotModeTemplate(int mode)
        {
            foreach (GameLevelTemplate template in _ListGameLevel)
            {
                if (template.GameLevelMode != mode)
                {
                    return template;
                }
            }
            return null;
        }
    }

    public class GameLevelTemplate : TELNERIO.Common.GameLevelDef.GameLevelTemplate
    {
        public string BossName;
        public string Rule;

        private List<ushort> _questIDList;
        private List<ushort> _lootItemIDList;

        public uint key
        {
            get { return CalKey(GameLevelType, GameLevelID, GameLevelMode); }
        }

        /// <summary>
        /// One number for type, level ID and mode: the type in the top byte, the ID in the next
        /// 16 bits, the mode in the low byte.
        /// </summary>
        public static uint CalKey(ushort type, ushort id, ushort mode)
        {
            return ((uint)(type & 0xff) << 24) | CalKeyOfMode(id, mode);
        }

        /// <summary>
        /// One number for level ID and mode, for keys within one type.
        /// </summary>
        public static uint CalKeyOfMode(ushort id, ushort mode)
        {
            return ((uint)id << 8) | (uint)(mode & 0xff);
        }

        public bool IsDramaGameLevel()
        {
            return GameLevelType == GLType.DRAMA;
        }

        public bool IsMaterialGameLevel()
        {
            return GameLevelType == GLType.Material;
        }

        public bool IsCoupleGameLevel()
        {
            return GameLevelType == GLType.NORMAL && GameLevelMode == GameLevelTemplateData.COUPLE_MODE;
        }

        public bool IsTeamGameLevel()
        {
            return GameLevelType == GLType.NORMAL && GameLevelMode != GameLevelTemplateData.COUPLE_MODE;
        }

        /// <summary>
        /// The quests in ReqQuest (IDs separated by ';'); finishing any one of them opens the
        /// level. Parsed on first call; the list is shared.
        /// </summary>
        public List<ushort> GetQuestIDList()
        {
            if (_questIDList == null)
            {
                _questIDList = ParseIDList(ReqQuest);
            }
            return _questIDList;
        }

        /// <summary>
        /// The first required quest, or 0 when there is none.
        /// </summary>
        public ushort GetFirstReqQuestID()
        {
            List<ushort> list = GetQuestIDList();
            return list.Count == 0 ? (ushort)0 : list[0];
        }

        /// <summary>
        /// The items shown as the level's loot, from LootInfo (IDs separated by ';').
        /// </summary>
        public List<ushort> GetLootItemID()
        {
            if (_lootItemIDList == null)
            {
                _lootItemIDList = ParseIDList(LootInfo);
            }
            return _lootItemIDList;
        }

        /// <summary>
        /// The reward stars in GAMELEVEL_REWARD_NAME order: experience, money, items, public spell
        /// experience.
        /// </summary>
        public ushort[] GetRewardStar()
        {
            return new ushort[] { ExpRewardLevel, MoneyRewardLevel, ItemRewardLevel, PublicExpRewardLevel };
        }

        private static List<ushort> ParseIDList(string text)
        {
            List<ushort> list = new List<ushort>();
            if (string.IsNullOrEmpty(text))
            {
                return list;
            }
            foreach (string part in text.Split(';'))
            {
                ushort id;
                if (ushort.TryParse(part.Trim(), out id) && id != 0)
                {
                    list.Add(id);
                }
            }
            return list;
        }
    }
}
