using System.Collections.Generic;
using System.Reflection;
using TELNERIO.Common.TargetDef;

namespace Data
{
    /// <summary>
    /// Skill templates keyed by SkillTemplateID, also indexed by base skill and level and by the
    /// spell they belong to.
    /// </summary>
    public class SkillTemplateData : DataSource
    {
        static SkillTemplateData _instance = null;
        private Dictionary<ushort, SkillTemplate> _datasheet = new Dictionary<ushort, SkillTemplate>();
        private Dictionary<uint, SkillTemplate> _levelMap = new Dictionary<uint, SkillTemplate>();
        private Dictionary<ushort, List<SkillTemplate>> _spellSkills = new Dictionary<ushort, List<SkillTemplate>>();
        private ushort _hunkerSkillID;
        private ushort _rideSkillID;

        public static SkillTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new SkillTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Skill_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, SkillTemplate>(_datasheet);
        }

        /// <summary>
        /// The hunker and ride skills are the first of their catalogue in table order.
        /// </summary>
        public override void Init()
        {
            base.Init();
            _levelMap.Clear();
            _spellSkills.Clear();
            _hunkerSkillID = 0;
            _rideSkillID = 0;
            foreach (SkillTemplate template in _datasheet.Values)
            {
                _levelMap[((uint)template.SkillTemplateBase << 16) | template.SkillLevel] = template;
                List<SkillTemplate> skills;
                if (!_spellSkills.TryGetValue(template.RequiredSpell, out skills))
                {
                    skills = new List<SkillTemplate>();
                    _spellSkills[template.RequiredSpell] = skills;
                }
                skills.Add(template);
                if (_hunkerSkillID == 0 && template.IsHunker())
                {
                    _hunkerSkillID = template.SkillTemplateID;
                }
                if (_rideSkillID == 0 && template.IsRide())
                {
                    _rideSkillID = template.SkillTemplateID;
                }
            }
        }

        /// <summary>
        /// A missing ID returns null; isSpell is the warning flag: the miss is logged only when it
        /// is true.
        /// </summary>
        public SkillTemplate GetSkillTemplate(ushort id, bool isSpell = true)
        {
            SkillTemplate template;
            _datasheet.TryGetValue(id, out template);
            if (template == null && isSpell)
            {
                Module.Log.Error("SkillTemplateData.GetSkillTemplate can't find the template:" + id);
            }
            return template;
        }

        /// <summary>
        /// The given level of a base skill; a missing one logs an error and returns null.
        /// </summary>
        public SkillTemplate GetSkillTemplate(ushort skillBase, int level)
        {
            SkillTemplate template;
            _levelMap.TryGetValue(((uint)skillBase << 16) | (ushort)level, out template);
            if (template == null)
            {
                Module.Log.Error("SkillTemplateData.GetSkillTemplate can't find the template:" + skillBase + "," + level);
            }
            return template;
        }

        /// <summary>
        /// The skills of a spell with that skill class, in table order; empty when none.
        /// </summary>
        public List<SkillTemplate> GetSkillTemplateBySpellIDAndSkillClass(ushort spellID, ushort skillClass)
        {
            List<SkillTemplate> result = new List<SkillTemplate>();
            foreach (SkillTemplate template in GetSkillsOfSpell(spellID))
            {
                if (template.SkillClass == skillClass)
                {
                    result.Add(template);
                }
            }
            return result;
        }

        /// <summary>
        /// Every skill whose RequiredSpell is the spell, in table order; the shared list, empty when
        /// none.
        /// </summary>
        public List<SkillTemplate> GetSkillsOfSpell(ushort spellID)
        {
            List<SkillTemplate> skills;
            if (!_spellSkills.TryGetValue(spellID, out skills))
            {
                skills = new List<SkillTemplate>();
                _spellSkills[spellID] = skills;
            }
            return skills;
        }

        public ushort GetHunkerSkillID()
        {
            return _hunkerSkillID;
        }

        public ushort GetRideSkillID()
        {
            return _rideSkillID;
        }
    }

    /// <summary>
    /// The protocol's skill row, with what the client asks of it. As a product, learning it costs
    /// the understand money and item at the understand rates.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class SkillTemplate : SkillDef.SkillTemplate, IProductTemplateListener
    {
        private List<ushort> _requiredSkills;
        private List<CraftProductConsume> _consume;

        /// <summary>
        /// Dictionary key; must stay equal to SkillTemplateID.
        /// </summary>
        public ushort key
        {
            get { return SkillTemplateID; }
        }

        /// <summary>
        /// The spell the skill belongs to; null when RequiredSpell is 0.
        /// </summary>
        public SpellTemplate spellTemplate
        {
            get { return RequiredSpell == 0 ? null : SpellTemplateData.Instance().GetSpellTemplate(RequiredSpell); }
        }

        public bool IsNormalAttack()
        {
            return SkillType == SkillDef.SkillType.NORMAL;
        }

        public bool IsActive()
        {
            return SkillType == SkillDef.SkillType.ACTIVE;
        }

        public bool IsSpecial()
        {
            return SkillType == SkillDef.SkillType.SPECAIL || SkillType == SkillDef.SkillType.SPECIAL_JOB;
        }

        public bool IsHunker()
        {
            return SkillCatalogue == SkillDef.SkillCatalogue.HUNKER;
        }

        public bool IsRide()
        {
            return SkillCatalogue == SkillDef.SkillCatalogue.RIDE;
        }

        public bool IsCapture()
        {
            return SkillCatalogue == SkillDef.SkillCatalogue.CAPTURE;
        }

        public bool IsPetSkill()
        {
            return SkillCatalogue == SkillDef.SkillCatalogue.PET;
        }

        public bool IsCastTargetSelf()
        {
            return OperateTargetType == TargetType.SELF;
        }

        /// <summary>
        /// Skills of either public CD kind wait for the public CD.
        /// </summary>
        public bool IsPublicCDEffect()
        {
            return IsPublicCD != SkillDef.PublicCDType.INVALID;
        }

        /// <summary>
        /// Any skill but the ride skills takes the player off the mount.
        /// </summary>
        public bool CanAutoRideOff()
        {
            return !IsRide();
        }

        /// <summary>
        /// Only the skills the player puts in slots are kept to retry.
        /// </summary>
        public bool CanCache()
        {
            return IsActive() || IsSpecial();
        }

        /// <summary>
        /// RequiredSkill holds skill IDs separated by ';'; an empty entry reads as 0.
        /// </summary>
        public int GetRequiredSkillCount()
        {
            return GetRequiredSkills().Count;
        }

        /// <summary>
        /// 0 for an index past the end.
        /// </summary>
        public ushort GetRequiredSkill(int index)
        {
            List<ushort> skills = GetRequiredSkills();
            return index >= 0 && index < skills.Count ? skills[index] : (ushort)0;
        }

        /// <summary>
        /// The understand item, built once; the shared list.
        /// </summary>
        public List<CraftProductConsume> GetConsume()
        {
            if (_consume == null)
            {
                _consume = new List<CraftProductConsume>();
                CraftProductConsume info = new CraftProductConsume();
                info.ReqItemID = UnderstandItemID;
                info.ReqItemCount = UnderstandItemCount;
                _consume.Add(info);
            }
            return _consume;
        }

        public int GetReqMoney()
        {
            return (int)UnderstandMoney;
        }

        public int GetReqSMoney()
        {
            return 0;
        }

        public ushort GetSuccessRate()
        {
            return (ushort)UnderstandBaseRate;
        }

        public ushort GetExtraRate()
        {
            return (ushort)RateChangeValue;
        }

        public ushort GetReqLevel()
        {
            return RequiredLevel;
        }

        public ushort GetReqItemLevel()
        {
            return 0;
        }

        public ushort GetReqStarLevel()
        {
            return 0;
        }

        private List<ushort> GetRequiredSkills()
        {
            if (_requiredSkills == null)
            {
                _requiredSkills = new List<ushort>();
                if (!string.IsNullOrEmpty(RequiredSkill))
                {
                    foreach (string id in RequiredSkill.Split(';'))
                    {
                        ushort skillID;
                        ushort.TryParse(id, out skillID);
                        _requiredSkills.Add(skillID);
                    }
                }
            }
            return _requiredSkills;
        }
    }
}
