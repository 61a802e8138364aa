using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Spell templates keyed by SpellTemplateID, with the lists by job and of craft spells.
    /// </summary>
    public class SpellTemplateData : DataSource
    {
        static SpellTemplateData _instance = null;
        private Dictionary<ushort, SpellTemplate> _datasheet = new Dictionary<ushort, SpellTemplate>();
        private Dictionary<ushort, List<SpellTemplate>> _jobSpells = new Dictionary<ushort, List<SpellTemplate>>();
        private List<SpellTemplate> _craftSpells = new List<SpellTemplate>();

        public static SpellTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new SpellTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Spell_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, SpellTemplate>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            _jobSpells.Clear();
            _craftSpells.Clear();
            foreach (SpellTemplate template in _datasheet.Values)
            {
                List<SpellTemplate> spells;
                if (!_jobSpells.TryGetValue(template.SpellJob, out spells))
                {
                    spells = new List<SpellTemplate>();
                    _jobSpells[template.SpellJob] = spells;
                }
                spells.Add(template);
                if (template.SpellType >= SpellDef.SpellType.CRAFT_BLACKSMITH && template.SpellType <= SpellDef.SpellType.CRAFT_TAILOR)
                {
                    _craftSpells.Add(template);
                }
            }
        }

        public Dictionary<ushort, SpellTemplate> GetData()
        {
            return _datasheet;
        }

        /// <summary>
        /// A missing ID logs an error and returns null.
        /// </summary>
        public SpellTemplate GetSpellTemplate(ushort id)
        {
            SpellTemplate template;
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("SpellTemplateData.GetSpellTemplate can't find the template:" + id);
            }
            return template;
        }

        /// <summary>
        /// The spells whose SpellJob is that job, in table order; empty when none.
        /// </summary>
        public List<SpellTemplate> GetSpellTemplateByJob(ushort job)
        {
            List<SpellTemplate> spells;
            if (!_jobSpells.TryGetValue(job, out spells))
            {
                spells = new List<SpellTemplate>();
                _jobSpells[job] = spells;
            }
            return spells;
        }

        /// <summary>
        /// The craft spells (blacksmith, cordwainer, carpenter, tailor), in table order.
        /// </summary>
        public List<SpellTemplate> GetAllCraftSpell()
        {
            return _craftSpells;
        }
    }

    /// <summary>
    /// The protocol's spell row, with the level it shows from and its tooltip.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class SpellTemplate : SpellDef.SpellTemplate
    {
        public ushort SpellViewLevel;
        public int TipsID;

        /// <summary>
        /// Dictionary key; must stay equal to SpellTemplateID.
        /// </summary>
        public ushort key
        {
            get { return SpellTemplateID; }
        }

        /// <summary>
        /// The skills of this spell, in table order.
        /// </summary>
        public List<SkillTemplate> GetAllSkill()
        {
            return SkillTemplateData.Instance().GetSkillsOfSpell(SpellTemplateID);
        }

        public ushort GetMaxLevel()
        {
            return MaxLevel;
        }

        /// <summary>
        /// The martial art spells (weapon, unarmed, magic and melee); not the job, self created,
        /// craft or NPC ones.
        /// </summary>
        public bool IsNormalSkill()
        {
            return SpellType >= SpellDef.SpellType.WEAPON && SpellType <= SpellDef.SpellType.MELEEMARTIALART;
        }
    }
}
