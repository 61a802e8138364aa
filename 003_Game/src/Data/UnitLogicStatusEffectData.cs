/*
 * Maps a unit's logic status word to the forbid effect bits it causes, read from a CSV table of
 * rows. The table is filled when LoadFile and then LoadData run on the single instance, and
 * GetEffect then scans every row against a status word.
 */
using System.Collections.Generic;
using TELNERIO.Common.UnitStatusDef;

namespace Data
{
    /// <summary>
    /// The forbid effects (UnitLogicStatusEffect bits) each logic status bit brings.
    /// </summary>
    public class UnitLogicStatusEffectData : DataSource
    {
        static UnitLogicStatusEffectData _instance = null;
        private List<UnitLogicStatusEffectTemplate> _datasheet = new List<UnitLogicStatusEffectTemplate>();

        public static UnitLogicStatusEffectData Instance()
        {
            if (_instance == null)
            {
                _instance = new UnitLogicStatusEffectData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Unit_LogicStatusEffect.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<UnitLogicStatusEffectTemplate>(_datasheet);
        }

        /// <summary>
        /// The effects of every status bit set in the status word, together.
        /// </summary>
        public uint GetEffect(uint logicStatus)
        {
            uint effect = 0;
            foreach (UnitLogicStatusEffectTemplate template in _datasheet)
            {
                // A row matches when it shares any bit with the word. For example, word 0b0101
                // matches row 0b0100 but not row 0b1000. If several rows match, their effects OR
                // together, so repeated bits are harmless.
                if ((logicStatus & template.LogicStatus) != 0)
                {
                    effect |= template.Effect;
                }
            }
            // Returns 0 when the table is empty, when the word is 0, or when no row matches.
            return effect;
        }
    }
}
