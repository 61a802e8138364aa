using System.Collections.Generic;
using TELNERIO.Common.PublicActionDef;

namespace Data
{
    /// <summary>
    /// What a public action gives: for each action and role level, the personal and guild gains.
    /// A role uses the row of the highest Level not above its own.
    /// </summary>
    public class ActionGainData : DataSource
    {
        static ActionGainData _instance = null;
        private List<ActionGainTemplate> _datasheet = new List<ActionGainTemplate>();
        private Dictionary<ushort, List<ActionGainTemplate>> _typeMap = new Dictionary<ushort, List<ActionGainTemplate>>();

        public static ActionGainData Instance()
        {
            if (_instance == null)
            {
                _instance = new ActionGainData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Public_ActionGain.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ActionGainTemplate>(_datasheet);
        }

        /// <summary>
        /// Groups the rows by action, each group in ascending Level.
        /// </summary>
        public override void Init()
        {
            base.Init();
            _typeMap.Clear();
            foreach (ActionGainTemplate template in _datasheet)
            {
                List<ActionGainTemplate> list;
                if (!_typeMap.TryGetValue(template.ActionType, out list))
                {
                    list = new List<ActionGainTemplate>();
                    _typeMap.Add(template.ActionType, list);
                }
                list.Add(template);
            }
            foreach (List<ActionGainTemplate> list in _typeMap.Values)
            {
                list.Sort((a, b) => a.Level.CompareTo(b.Level));
            }
        }

        /// <summary>
        /// A missing action or level logs an error and returns null.
        /// </summary>
        public ActionGainTemplate GetActionGain(ushort actionType, ushort level)
        {
            ActionGainTemplate template = null;
            List<ActionGainTemplate> list;
            if (_typeMap.TryGetValue(actionType, out list))
            {
                foreach (ActionGainTemplate row in list)
                {
                    if (row.Level > level)
                    {
                        break;
                    }
                    template = row;
                }
            }
            if (template == null)
            {
                Module.Log.Error("ActionGainData.GetActionGain can't find the template:" + actionType + "," + level);
            }
            return template;
        }
    }

    /// <summary>
    /// Index of each gain in ActionGainTemplate.GetAllGain: the personal gains first, then the
    /// guild's, from SILVER to CIRCULATION_CONTRIBUTE.
    /// </summary>
    public enum ACTION_GAIN_KIND
    {
        MONEY = 0,
        PUBLIC_SPELL_EXP,
        EF,
        CREDIT,
        CONTRIBUTE,
        EXP,
        FAME,
        PET_EXP,
        SILVER,
        WOOD,
        STONE,
        JADE,
        CIRCULATION_CONTRIBUTE,
        COUNT,
    }

    /// <summary>
    /// The personal gains of GetAllGain, the ones an exchange lists.
    /// </summary>
    public enum ItemGainType
    {
        GAIN_GOLD = ACTION_GAIN_KIND.MONEY,
        GAIN_COUNT = ACTION_GAIN_KIND.SILVER,
    }

    public class ActionGainTemplate : PublicActionGainTemplate
    {
        /// <summary>
        /// The guild's circulation contribution; the four guild values before it are SILVER,
        /// WOOD, STONE and JADE.
        /// </summary>
        public int MediumGuildGainValue5;

        private int[] _gains;

        /// <summary>
        /// Every gain indexed by ACTION_GAIN_KIND, built on first call.
        /// </summary>
        public int[] GetAllGain()
        {
            if (_gains == null)
            {
                _gains = new int[] { GainMoney, GainPublicSpellExp, GainEF, GainCredit, GainContribute, GainExp, GainFame, GainPetExp,
                    MediumGuildGainValue, MediumGuildGainValue2, MediumGuildGainValue3, MediumGuildGainValue4, MediumGuildGainValue5 };
            }
            return _gains;
        }

        public int GetGainValue(int kind)
        {
            if (kind < 0 || kind >= (int)ACTION_GAIN_KIND.COUNT)
            {
                return 0;
            }
            return GetAllGain()[kind];
        }

        public static bool IsGuildGain(int kind)
        {
            return kind >= (int)ACTION_GAIN_KIND.SILVER && kind <= (int)ACTION_GAIN_KIND.CIRCULATION_CONTRIBUTE;
        }

        /// <summary>
        /// The Engine.UI.UIMoneyCtrl type code showing a guild gain: TYPE_FUND (7), TYPE_WOOD (4),
        /// TYPE_STONE (5), TYPE_JADE (6); any other kind gives TYPE_INVALID (0).
        /// </summary>
        public static int GetMoneyType(int kind)
        {
            switch ((ACTION_GAIN_KIND)kind)
            {
                case ACTION_GAIN_KIND.SILVER: return 7;
                case ACTION_GAIN_KIND.WOOD: return 4;
                case ACTION_GAIN_KIND.STONE: return 5;
                case ACTION_GAIN_KIND.JADE: return 6;
            }
            return 0;
        }
    }
}
