using System.Collections.Generic;
using TELNERIO.Common.ItemGiftDef;

namespace Data
{
    /// <summary>
    /// The gift conditions (online time, level, VIP level, day, ...) grouped by GetGiftType. Rows
    /// keep table order within their group.
    /// </summary>
    public class GiftTemplateData : DataSource
    {
        static GiftTemplateData _instance = null;
        private List<GiftTemplate> _datasheet = new List<GiftTemplate>();
        private Dictionary<ushort, GiftGroup> _groups = new Dictionary<ushort, GiftGroup>();

        public GiftTemplateData()
        {

        }

        public static GiftTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new GiftTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Gift_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<GiftTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            _groups.Clear();
            foreach (GiftTemplate template in _datasheet)
            {
                GiftGroup group;
                if (!_groups.TryGetValue(template.GetGiftType, out group))
                {
                    group = new GiftGroup();
                    _groups.Add(template.GetGiftType, group);
                }
                group.AddGiftTemplate(template);
            }
        }

        /// <summary>
        /// A missing type logs an error and returns null.
        /// </summary>
        public GiftGroup GetGiftGroup(ushort giftType)
        {
            GiftGroup group;
            _groups.TryGetValue(giftType, out group);
            if (group == null)
            {
                Module.Log.Error("GiftTemplateData.GetGiftGroup can't find the group:" + giftType);
            }
            return group;
        }

        /// <summary>
        /// The gift of the given type and condition, or -1 when there is none.
        /// </summary>
        public int GetGiftID(int giftType, uint condition)
        {
            GiftGroup group = GetGiftGroup((ushort)giftType);
            if (group == null)
            {
                return -1;
            }
            GiftTemplate template = group.GetGiftTemplateByCondition(condition);
            if (template == null)
            {
                return -1;
            }
            return (int)template.GiftID;
        }
    }

    public class GiftTemplate : GetGiftTemplate
    {
        /// <summary>
        /// The gift slot types of an item gift that callers ask for by name; the values are
        /// GiftType values.
        /// </summary>
        public enum TEMPLATE_ITEM_TYPE
        {
            OBJ_PET = GiftType.PET,
        }
    }

    /// <summary>
    /// The gifts of one GetGiftType, in table order.
    /// </summary>
    public class GiftGroup
    {
        public List<GiftTemplate> _GiftInstList = new List<GiftTemplate>();
        private Dictionary<uint, GiftTemplate> _conditionMap = new Dictionary<uint, GiftTemplate>();

        public int _GiftCount
        {
            get { return _GiftInstList.Count; }
        }

        /// <summary>
        /// The first row of a condition is the one found by condition.
        /// </summary>
        public void AddGiftTemplate(GiftTemplate template)
        {
            _GiftInstList.Add(template);
            if (!_conditionMap.ContainsKey(template.GetCondition))
            {
                _conditionMap.Add(template.GetCondition, template);
            }
        }

        public int GetGiftTemplateNumber()
        {
            return _GiftInstList.Count;
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<GiftTemplate> GetGiftTemplateList()
        {
            return _GiftInstList;
        }

        /// <summary>
        /// An index out of range returns null.
        /// </summary>
        public GiftTemplate GetGiftTemplateByIndex(int index)
        {
            if (index < 0 || index >= _GiftInstList.Count)
            {
                return null;
            }
            return _GiftInstList[index];
        }

        public GiftTemplate GetGiftTemplateByCondition(uint condition)
        {
            GiftTemplate template;
            _conditionMap.TryGetValue(condition, out template);
            return template;
        }
    }
}
