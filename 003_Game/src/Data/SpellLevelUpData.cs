/*
 * Loads spell level rows into a list in a single instance, created on the first Instance call, and
 * in Init indexes them by a ulong packed from spell template ID and spell level. The lookup
 * rebuilds that key the same way. Init must run after LoadData, and a lookup that finds no row
 * logs an error and returns null.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Spell level rows, one per spell and level.
    /// </summary>
    public class SpellLevelUpData : DataSource
    {
        static SpellLevelUpData _instance = null;
        private List<SpellLevelUp> _datasheet = new List<SpellLevelUp>();
        private Dictionary<ulong, SpellLevelUp> _levelMap = new Dictionary<ulong, SpellLevelUp>();

        public static SpellLevelUpData Instance()
        {
            if (_instance == null)
            {
                _instance = new SpellLevelUpData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Spell_LevelUp.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<SpellLevelUp>(_datasheet);
        }

        public override void Init()
        {
            base.Init();
            _levelMap.Clear();
            foreach (SpellLevelUp template in _datasheet)
            {
                // A repeated spell and level pair keeps the last row in table order.
                _levelMap[((ulong)template.SpellTemplateID << 16) | template.SpellLevel] = template;
            }
        }

        /// <summary>
        /// A missing row logs an error and returns null.
        /// </summary>
        public SpellLevelUp GetSpellLevelUp(uint spellID, ushort level)
        {
            SpellLevelUp template;
            // Widening spellID to ulong before the 16-bit shift keeps all 32 of its bits: ID 70001
            // with level 2 gives 70001 × 65536 + 2 = 4587585538.
            _levelMap.TryGetValue(((ulong)spellID << 16) | level, out template);
            if (template == null)
            {
                Module.Log.Error("SpellLevelUpData.GetSpellLevelUp can't find the template:" + spellID + "," + level);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
    public class SpellLevelUp : TELNERIO.Common.SpellLevelUpDef.SpellLevelUp
    {
    }
}
