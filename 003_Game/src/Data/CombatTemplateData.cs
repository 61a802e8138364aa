using System.Collections.Generic;
using System.Text;

namespace Data
{
    /// <summary>
    /// Combat property rows keyed by packed (CombatType, CombatID, Level). The CombatType names
    /// the system the row belongs to (item, pet, fate, wing, ...), as TELNERIO's CombatType numbers it.
    /// </summary>
    public class CombatTemplateData : DataSource
    {
        /// <summary>
        /// Combat types under the names the item code uses.
        /// </summary>
        public enum CombatTemplate
        {
            COMBAT_TEMPLATE_TYPE_IMPROVE = TELNERIO.Common.CombatDataDef.CombatType.IMPROVE,
        }

        static CombatTemplateData _instance = null;
        private Dictionary<ulong, Data.CombatTemplate> _datasheet = new Dictionary<ulong, Data.CombatTemplate>();

        public static CombatTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new CombatTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Combat_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ulong, Data.CombatTemplate>(_datasheet);
        }

        /// <summary>
        /// A miss returns null, logged as an error when isLog is true; combat ID 0 is none (the
        /// pets, their souls and the faction levels that name no row) and has no row to miss.
        /// </summary>
        public Data.CombatTemplate GetCombatTemplate(int type, long id, int level = 0, bool isLog = true)
        {
            Data.CombatTemplate template;
            _datasheet.TryGetValue(Data.CombatTemplate.MakeKey(type, id, level), out template);
            if (template == null && isLog && id != 0)
            {
                Module.Log.Error("CombatTemplateData.GetCombatTemplate can't find the template:" + type + "," + id + "," + level);
            }
            return template;
        }

        /// <summary>
        /// The properties a faction level grants; its FactionPower is the combat ID.
        /// </summary>
        public Data.CombatTemplate GetFactionCombatTemplate(int factionPower)
        {
            return GetCombatTemplate(TELNERIO.Common.CombatDataDef.CombatType.FACTION, factionPower, 0);
        }
    }

    /// <summary>
    /// The combat types of the protocol, with the names the pet code uses.
    /// </summary>
    public class CombatType : TELNERIO.Common.CombatDataDef.CombatType
    {
        public const int PET_TYPE = PET;
    }

    /// <summary>
    /// One combat row. data holds its 35 properties in column order (STR .. PublicSpellExp), the
    /// index CombatPropertyNameData names them by; a value at or above
    /// GlobalValueData.COMBAT_PERCENT_START is a percent.
    /// </summary>
    public class CombatTemplate : TELNERIO.Common.CombatDataDef.CombatTemplateData
    {
        /// <summary>
        /// Combat types under the names the fate code uses.
        /// </summary>
        public enum CombatType
        {
            CT_FATE = TELNERIO.Common.CombatDataDef.CombatType.FATE,
        }

        public const int PROPERTY_COUNT = 35;

        private int[] _data;

        public ulong key
        {
            get { return MakeKey(base.CombatType, CombatID, Level); }
        }

        public static ulong MakeKey(int type, long id, int level)
        {
            return ((ulong)(ushort)type << 48) | ((ulong)(uint)id << 16) | (ushort)level;
        }

        /// <summary>
        /// Built from the columns on first use; callers only read it.
        /// </summary>
        public int[] data
        {
            get
            {
                if (_data == null)
                {
                    _data = new int[] { STR, AGI, VIT, SPI, INT, MAG, HP_Max, HP_Regen, MP_Max, MP_Regen, Power_Max, Power_Regen,
                        (int)Power_RegenInterval, MeleeAttack, MagicAttack, MagicCure, MagicCureReduce_Rate, Melee_Armor, Magic_Armor,
                        MeleeAttack_Hit_Value, MagicAttack_Hit_Value, Dodge_Value, Melee_Critical_Value, Magic_Critical_Value,
                        CriticalReduce_Value, CriticalDamage_Value, CriticalDamageReduce_Value, Challenge_Value, EF_Max, EF_Regen,
                        Move_Speed, Chase_Speed, Attack_Frequency, Exp, PublicSpellExp };
                }
                return _data;
            }
        }

        /// <summary>
        /// Jobs 1 to 3 fight with melee values; every other job with magic values.
        /// </summary>
        public static bool IsMeleeAttackJob(int job)
        {
            return job >= 1 && job <= 3;
        }

        /// <summary>
        /// A job uses only one of each melee/magic pair (attack 13/14, hit 19/20, critical 22/23);
        /// the other one is not shown nor counted for it. Armor counts for every job.
        /// </summary>
        public static bool IsIgnoreProperty(int job, int index)
        {
            bool melee = IsMeleeAttackJob(job);
            switch (index)
            {
                case 13:
                case 19:
                case 22:
                    return !melee;
                case 14:
                case 20:
                case 23:
                    return melee;
            }
            return false;
        }

        public string GetCombatPropertyText(int job, string color = null)
        {
            return GetCombatPropertyText(job, data, color);
        }

        /// <summary>
        /// One line per property the job uses with a non-zero value: the name and the value (the
        /// value in color when given), flat or percent.
        /// </summary>
        public static string GetCombatPropertyText(int job, int[] values, string color = null)
        {
            StringBuilder sb = new StringBuilder();
            if (values == null)
            {
                return string.Empty;
            }
            for (int i = 0; i < values.Length; ++i)
            {
                int value = values[i];
                if (value == 0 || IsIgnoreProperty(job, i))
                {
                    continue;
                }
                CombatPropertyNameTemplate nameTemp = CombatPropertyNameData.Instance().GetCombatPropertyName(i);
                if (nameTemp == null)
                {
                    continue;
                }
                bool percent = value >= GlobalValueData.COMBAT_PERCENT_START;
                if (percent)
                {
                    value -= GlobalValueData.COMBAT_PERCENT_START;
                }
                string text = string.Format("{0}", value);
                if (!string.IsNullOrEmpty(color))
                {
                    text = GlobalStringData.FormatColorText(text, color);
                }
                if (sb.Length > 0)
                {
                    sb.Append('\n');
                }
                if (percent)
                {
                    sb.Append(string.Format(GlobalStringData.COMBAT_PROPERTY_PERCENT, nameTemp.PerName, text));
                }
                else
                {
                    sb.Append(string.Format(GlobalStringData.COMBAT_PROPERTY_FORMAT, nameTemp.FixedName, text));
                }
            }
            return sb.ToString();
        }
    }
}
