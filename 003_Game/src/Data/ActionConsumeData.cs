using System.Collections.Generic;
using TELNERIO.Common.PublicActionDef;

namespace Data
{
    /// <summary>
    /// What a public action costs: for each action, role level and currency, the formula that
    /// prices it. A role uses the row of the highest Level not above its own.
    /// </summary>
    public class ActionConsumeData : DataSource
    {
        static ActionConsumeData _instance = null;
        private List<ActionConsumeTemplate> _datasheet = new List<ActionConsumeTemplate>();
        private Dictionary<uint, List<ActionConsumeTemplate>> _typeMap = new Dictionary<uint, List<ActionConsumeTemplate>>();

        public static ActionConsumeData Instance()
        {
            if (_instance == null)
            {
                _instance = new ActionConsumeData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Public_ActionConsume.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ActionConsumeTemplate>(_datasheet);
        }

        /// <summary>
        /// Groups the rows by action and currency, each group in ascending Level.
        /// </summary>
        public override void Init()
        {
            base.Init();
            _typeMap.Clear();
            foreach (ActionConsumeTemplate template in _datasheet)
            {
                uint key = CalKey(template.ActionType, template.ConsumeType);
                List<ActionConsumeTemplate> list;
                if (!_typeMap.TryGetValue(key, out list))
                {
                    list = new List<ActionConsumeTemplate>();
                    _typeMap.Add(key, list);
                }
                list.Add(template);
            }
            foreach (List<ActionConsumeTemplate> list in _typeMap.Values)
            {
                list.Sort((a, b) => a.Level.CompareTo(b.Level));
            }
        }

        private static uint CalKey(ushort actionType, ushort consumeType)
        {
            return ((uint)actionType << 16) | consumeType;
        }

        /// <summary>
        /// The row for the action and currency at the highest Level not above level; null (and an
        /// error when warning) when there is none.
        /// </summary>
        public ActionConsumeTemplate GetActionConsume(ushort actionType, ushort level, ushort consumeType, bool warning = true)
        {
            ActionConsumeTemplate template = null;
            List<ActionConsumeTemplate> list;
            if (_typeMap.TryGetValue(CalKey(actionType, consumeType), out list))
            {
                foreach (ActionConsumeTemplate row in list)
                {
                    if (row.Level > level)
                    {
                        break;
                    }
                    template = row;
                }
            }
            if (template == null && warning)
            {
                Module.Log.Error("ActionConsumeData.GetActionConsume can't find the template:" + actionType + "," + level + "," + consumeType);
            }
            return template;
        }

        /// <summary>
        /// The first currency, in ACT_TYPE order, that prices the action at this level.
        /// </summary>
        public ActionConsumeTemplate AutoGetConsumeTemplate(ushort actionType, ushort level)
        {
            for (ushort consumeType = ActionConsumeTemplate.ACT_TYPE_SMONEY; consumeType <= ActionConsumeTemplate.ACT_TYPE_BIND_SMONEY; ++consumeType)
            {
                ActionConsumeTemplate template = GetActionConsume(actionType, level, consumeType, false);
                if (template != null)
                {
                    return template;
                }
            }
            Module.Log.Error("ActionConsumeData.AutoGetConsumeTemplate can't find the template:" + actionType + "," + level);
            return null;
        }

        /// <summary>
        /// The currency and price of the count-th use of the action; 0 and 0 when it has no row.
        /// </summary>
        public void AutoGetConsumeValue(ushort actionType, ushort level, int count, out ushort consumeType, out int consumeValue)
        {
            consumeType = 0;
            consumeValue = 0;
            ActionConsumeTemplate template = AutoGetConsumeTemplate(actionType, level);
            if (template == null)
            {
                return;
            }
            consumeType = template.ConsumeType;
            consumeValue = ActionFormulaData.Instance().GetFormulaResult(template.FormulaID, count);
        }
    }

    public class ActionConsumeTemplate : PublicActionConsumeTemplate
    {
        public const ushort ACT_TYPE_SMONEY = (ushort)PublicActionConsumeType.SMONEY;
        public const ushort ACT_TYPE_MONEY = (ushort)PublicActionConsumeType.MONEY;
        public const ushort ACT_TYPE_BIND_SMONEY = (ushort)PublicActionConsumeType.BIND_SMONEY;
    }
}
