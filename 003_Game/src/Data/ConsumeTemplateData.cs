using System.Collections.Generic;
using Engine.Pool;
using TELNERIO.Common.PublicConsumeDef;

namespace Data
{
    /// <summary>
    /// Up to three costs per consume ID and level range (LevelMin to LevelMax).
    /// </summary>
    public class ConsumeTemplateData : DataSource
    {
        /// <summary>
        /// The consume ID of a world map transfer (WORLD_TRANSFER_CONSUME_ID).
        /// </summary>
        public const ushort CONSUME_MAP_TRANSFER = _.WORLD_TRANSFER_CONSUME_ID;

        static ConsumeTemplateData _instance = null;
        private List<ConsumeTemplate> _datasheet = new List<ConsumeTemplate>();
        private Dictionary<ushort, List<ConsumeTemplate>> _idMap = new Dictionary<ushort, List<ConsumeTemplate>>();

        public static ConsumeTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new ConsumeTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Public_Consume.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ConsumeTemplate>(_datasheet);
        }

        /// <summary>
        /// Groups the rows by consume ID, each group in ascending LevelMin.
        /// </summary>
        public override void Init()
        {
            base.Init();
            _idMap.Clear();
            foreach (ConsumeTemplate template in _datasheet)
            {
                List<ConsumeTemplate> list;
                if (!_idMap.TryGetValue(template.ConsumeID, out list))
                {
                    list = new List<ConsumeTemplate>();
                    _idMap.Add(template.ConsumeID, list);
                }
                list.Add(template);
            }
            foreach (List<ConsumeTemplate> list in _idMap.Values)
            {
                list.Sort((a, b) => a.LevelMin.CompareTo(b.LevelMin));
            }
        }

        /// <summary>
        /// The first row of the ID, for costs that do not depend on level.
        /// </summary>
        public ConsumeTemplate GetConsumeTemplate(ushort consumeID)
        {
            List<ConsumeTemplate> list;
            if (_idMap.TryGetValue(consumeID, out list) && list.Count > 0)
            {
                return list[0];
            }
            Module.Log.Error("ConsumeTemplateData.GetConsumeTemplate can't find the template:" + consumeID);
            return null;
        }

        /// <summary>
        /// The row of the ID whose level range holds level; none logs an error and returns null.
        /// </summary>
        public ConsumeTemplate GetConsumeTemplate(ushort consumeID, ushort level)
        {
            List<ConsumeTemplate> list;
            if (_idMap.TryGetValue(consumeID, out list))
            {
                foreach (ConsumeTemplate template in list)
                {
                    if (template.LevelMin <= level && level <= template.LevelMax)
                    {
                        return template;
                    }
                }
            }
            Module.Log.Error("ConsumeTemplateData.GetConsumeTemplate can't find the template:" + consumeID + "," + level);
            return null;
        }
    }

    /// <summary>
    /// A consume row, checked against what the main player owns.
    /// </summary>
    public class ConsumeTemplate : PublicConsumeTemplate, IConsumeListener
    {
        /// <summary>
        /// Consume IDs of the self-created skill pages.
        /// </summary>
        public enum BaseType
        {
            THINKING_CONSUME = _.SELF_CREATE_SKILL_THINK_CONSUME_ID,
            RESEARCH_CONSUME = _.SELF_CREATE_SKILL_RESEARCH_CONSUME_ID,
        }

        /// <summary>
        /// Cost kinds, as in ConsumeType. EF is the public spell points, which the skill pages
        /// show under that name.
        /// </summary>
        public enum StuffType
        {
            SMONEY = ConsumeType.SMONEY,
            MONEY = ConsumeType.MONEY,
            ITEM = ConsumeType.ITEM,
            EF = ConsumeType.PUBLIC_SPELL,
            BIND_SMONEY = ConsumeType.BIND_SMONEY,
        }

        // CantConsume bits, as AutoBuyLogic reads them.
        public const uint CANT_MONEY = 1;
        public const uint CANT_SMONEY = 2;
        public const uint CANT_PUBLIC_SPELL = 4;
        public const uint CANT_ITEM = 32;
        public const uint CANT_BIND_SMONEY = 64;

        private List<PublicConsumeInfo> _consumes;

        /// <summary>
        /// The costs whose type is set, in column order; built on first call.
        /// </summary>
        public List<PublicConsumeInfo> GetAllConsume()
        {
            if (_consumes == null)
            {
                _consumes = new List<PublicConsumeInfo>();
                AddConsume(ConsumeType1, ConsumeTemplateID1, ConsumeCount1);
                AddConsume(ConsumeType2, ConsumeTemplateID2, ConsumeCount2);
                AddConsume(ConsumeType3, ConsumeTemplateID3, ConsumeCount3);
            }
            return _consumes;
        }

        private void AddConsume(ushort type, uint templateID, int count)
        {
            if (type == ConsumeType.INVALID)
            {
                return;
            }
            PublicConsumeInfo info = new PublicConsumeInfo();
            info.ConsumeType = type;
            info.ConsumeTemplateID = templateID;
            info.ConsumeCount = count;
            _consumes.Add(info);
        }

        /// <summary>
        /// The total cost of one kind.
        /// </summary>
        public int GetConsumeCount(int type)
        {
            int count = 0;
            foreach (PublicConsumeInfo info in GetAllConsume())
            {
                if (info.ConsumeType == type)
                {
                    count += info.ConsumeCount;
                }
            }
            return count;
        }

        /// <summary>
        /// The template ID of the index-th item cost, or 0 when there is none.
        /// </summary>
        public ushort GetConsumeItemByIndex(int index)
        {
            foreach (PublicConsumeInfo info in GetAllConsume())
            {
                if (info.ConsumeType != ConsumeType.ITEM)
                {
                    continue;
                }
                if (index == 0)
                {
                    return (ushort)info.ConsumeTemplateID;
                }
                --index;
            }
            return 0;
        }

        /// <summary>
        /// What the main player owns of a cost kind; items count by template ID.
        /// </summary>
        private static long GetOwnValue(ushort type, uint templateID)
        {
            World.AoI.MainPlayer player = World.AoI.MainPlayer.Instance();
            switch (type)
            {
                case ConsumeType.MONEY:
                    return player.GetTotalMoney();
                case ConsumeType.SMONEY:
                    return player.GetSMoney();
                case ConsumeType.BIND_SMONEY:
                    return player.GetTotalSMoney();
                case ConsumeType.PUBLIC_SPELL:
                    return World.WorldSingleton<World.SpellInstManager>.Instance().GetPublicSpellExp();
                case ConsumeType.ITEM:
                    return World.Item.BagManager.Instance().GetItemCountByTemplateID(templateID);
            }
            return long.MaxValue;
        }

        /// <summary>
        /// 0 when the main player can pay every cost; otherwise a CANT_ bit for each kind short.
        /// </summary>
        public uint CantConsume()
        {
            uint cause = 0;
            foreach (PublicConsumeInfo info in GetAllConsume())
            {
                cause |= CantConsume(info.ConsumeType, info.ConsumeTemplateID, info.ConsumeCount);
            }
            return cause;
        }

        /// <summary>
        /// The CANT_ bit of one cost kind when the main player owns less than count of it; else 0.
        /// </summary>
        public static uint CantConsume(ushort type, uint templateID, int count)
        {
            if (GetOwnValue(type, templateID) >= count)
            {
                return 0;
            }
            switch (type)
            {
                case ConsumeType.MONEY: return CANT_MONEY;
                case ConsumeType.SMONEY: return CANT_SMONEY;
                case ConsumeType.PUBLIC_SPELL: return CANT_PUBLIC_SPELL;
                case ConsumeType.ITEM: return CANT_ITEM;
                case ConsumeType.BIND_SMONEY: return CANT_BIND_SMONEY;
            }
            return 0;
        }

        /// <summary>
        /// Adds an entry, from the pool, for each item the main player has too few of.
        /// </summary>
        public void GetInsufficientItem(List<ItemCountInfo> items)
        {
            foreach (PublicConsumeInfo info in GetAllConsume())
            {
                if (info.ConsumeType != ConsumeType.ITEM)
                {
                    continue;
                }
                long own = GetOwnValue(info.ConsumeType, info.ConsumeTemplateID);
                if (own >= info.ConsumeCount)
                {
                    continue;
                }
                ItemCountInfo item = SimplePool<ItemCountInfo>.FromPool();
                item.itemID = (ushort)info.ConsumeTemplateID;
                item.count = info.ConsumeCount - (int)own;
                items.Add(item);
            }
        }

        /// <summary>
        /// How much of a cost kind the main player lacks; 0 when enough.
        /// </summary>
        public void GetInsufficentValue(ushort type, out int insufficientValue)
        {
            insufficientValue = 0;
            int need = GetConsumeCount(type);
            long own = GetOwnValue(type, 0);
            if (own < need)
            {
                insufficientValue = need - (int)own;
            }
        }
    }

    /// <summary>
    /// One cost: its kind (ConsumeType), the template ID for item kinds, and the amount.
    /// </summary>
    public class PublicConsumeInfo
    {
        public ushort ConsumeType;
        public uint ConsumeTemplateID;
        public int ConsumeCount;
    }

    /// <summary>
    /// An item and how many of it, as the auto-buy asks for; param carries its quoted price.
    /// </summary>
    public class ItemCountInfo
    {
        public ushort itemID;
        public int count;
        public int param;
    }
}
