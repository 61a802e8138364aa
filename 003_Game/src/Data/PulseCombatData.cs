using System.Collections.Generic;
using TELNERIO.Common.PulseDef;

namespace Data
{
    /// <summary>
    /// What each acupoint level of a pulse requires, costs and gives, keyed by pulse, acupoint and
    /// level, and grouped by pulse and acupoint.
    /// </summary>
    public class PulseCombatData : DataSource
    {
        static PulseCombatData _instance = null;
        private Dictionary<ulong, PulseCombatTemplate> _datasheet = new Dictionary<ulong, PulseCombatTemplate>();
        private Dictionary<ushort, AcupointGroup> _groups = new Dictionary<ushort, AcupointGroup>();

        public PulseCombatData()
        {

        }

        public static PulseCombatData Instance()
        {
            if (_instance == null)
            {
                _instance = new PulseCombatData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Pulse_CombatID.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ulong, PulseCombatTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            _groups.Clear();
            foreach (var pair in _datasheet)
            {
                PulseCombatTemplate template = pair.Value;
                AcupointGroup group;
                if (!_groups.TryGetValue(template.PulseID, out group))
                {
                    group = new AcupointGroup();
                    _groups.Add(template.PulseID, group);
                }
                group.AddTemplate(template);
            }
            foreach (var pair in _groups)
            {
                pair.Value.Sort();
            }
        }

        /// <summary>
        /// A miss returns null, logged as an error when isLog is true.
        /// </summary>
        public PulseCombatTemplate GetTemplate(ushort pulseID, ushort acupointID, ushort level, bool isLog = true)
        {
            PulseCombatTemplate template;
            _datasheet.TryGetValue(PulseCombatTemplate.MakeKey(pulseID, acupointID, level), out template);
            if (template == null && isLog)
            {
                Module.Log.Error("PulseCombatData.GetTemplate can't find the template:" + pulseID + " acupoint:" + acupointID + " level:" + level);
            }
            return template;
        }

        /// <summary>
        /// A miss returns null, logged as an error when isLog is true.
        /// </summary>
        public AcupointGroup GetAcupointGroup(ushort pulseID, bool isLog = true)
        {
            AcupointGroup group;
            _groups.TryGetValue(pulseID, out group);
            if (group == null && isLog)
            {
                Module.Log.Error("PulseCombatData.GetAcupointGroup can't find the pulse:" + pulseID);
            }
            return group;
        }

        /// <summary>
        /// The role level needed to open the pulse: that of its first acupoint's first level; 0
        /// when the pulse has none.
        /// </summary>
        public ushort GetPulseLimitLevel(ushort pulseID)
        {
            PulseCombatTemplate template = GetTemplate(pulseID, 1, 1);
            return template == null ? (ushort)0 : template.RequiredLevel;
        }
    }

    /// <summary>
    /// The acupoints of one pulse in ascending ID order.
    /// </summary>
    public class AcupointGroup
    {
        private List<AcupointLevelGroup> _acupoints = new List<AcupointLevelGroup>();

        public void AddTemplate(PulseCombatTemplate template)
        {
            AcupointLevelGroup group = GetAcupointLevelGroup(template.AcupointID);
            if (group == null)
            {
                group = new AcupointLevelGroup(template.AcupointID);
                _acupoints.Add(group);
            }
            group.levels.Add(template);
        }

        public void Sort()
        {
            _acupoints.Sort((a, b) => a.GetAcupointID().CompareTo(b.GetAcupointID()));
            foreach (AcupointLevelGroup group in _acupoints)
            {
                group.levels.Sort((a, b) => a.Level.CompareTo(b.Level));
            }
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<AcupointLevelGroup> GetAllAcupoint()
        {
            return _acupoints;
        }

        public AcupointLevelGroup GetAcupointLevelGroup(ushort acupointID)
        {
            foreach (AcupointLevelGroup group in _acupoints)
            {
                if (group.GetAcupointID() == acupointID)
                {
                    return group;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The levels of one acupoint in ascending order.
    /// </summary>
    public class AcupointLevelGroup
    {
        private ushort _acupointID;
        internal List<PulseCombatTemplate> levels = new List<PulseCombatTemplate>();

        public AcupointLevelGroup(ushort acupointID)
        {
            _acupointID = acupointID;
        }

        public ushort GetAcupointID()
        {
            return _acupointID;
        }

        /// <summary>
        /// The highest level of the acupoint.
        /// </summary>
        public int GetTotalLevel()
        {
            return levels.Count == 0 ? 0 : levels[levels.Count - 1].Level;
        }

        public PulseCombatTemplate GetLastAcupointLevel()
        {
            return levels.Count == 0 ? null : levels[levels.Count - 1];
        }

        public PulseCombatTemplate GetAcupointLevel(ushort level)
        {
            foreach (PulseCombatTemplate template in levels)
            {
                if (template.Level == level)
                {
                    return template;
                }
            }
            return null;
        }
    }

    public partial class PulseCombatTemplate : PulseCombatIDTemplate
    {
        public ulong key
        {
            get { return MakeKey(PulseID, AcupointID, Level); }
        }

        public static ulong MakeKey(ushort pulseID, ushort acupointID, ushort level)
        {
            return ((ulong)pulseID << 32) | ((ulong)acupointID << 16) | level;
        }

        /// <summary>
        /// Rate is kept as a whole percent.
        /// </summary>
        public int GetSuccessRate()
        {
            return Rate;
        }
    }
}
