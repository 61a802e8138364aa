/*
 * Loads the skill display sheet into a dictionary keyed by SkillTemplateID and serves lookups
 * through one lazily created instance. LoadFile reads the CSV through the DataSource base before
 * LoadData fills the dictionary. GetSkillDisplay logs a missing ID and returns null, so callers
 * must handle null.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Skill acts and effects keyed by SkillTemplateID.
    /// </summary>
    public class SkillDisplayData : DataSource
    {
        static SkillDisplayData _instance = null;
        private Dictionary<ushort, SkillDisplay> _datasheet = new Dictionary<ushort, SkillDisplay>();

        public static SkillDisplayData Instance()
        {
            if (_instance == null)
            {
                _instance = new SkillDisplayData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Skill_Display.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, SkillDisplay>(_datasheet);
        }

        public SkillDisplay GetSkillDisplay(ushort skillTemplateID)
        {
            SkillDisplay template;
            // A miss leaves template null, which is the case the error log below reports.
            _datasheet.TryGetValue(skillTemplateID, out template);
            if (template == null)
            {
                Module.Log.Error("SkillDisplayData.GetSkillDisplay can't find the template:" + skillTemplateID);
            }
            return template;
        }
    }

    /// <summary>
    /// The protocol's skill display row, with whether the chant bar shows.
    /// </summary>
    [Obfuscation(Exclude = true)]
    public class SkillDisplay : TELNERIO.Common.SkillDisplayDef.SkillDisplayInfo
    {
        /// <summary>
        /// Declared here rather than on the protocol row this class extends, so it belongs only to
        /// the client's copy of the row.
        /// </summary>
        public bool ShowChant;

        /// <summary>
        /// Dictionary key; must stay equal to SkillTemplateID.
        /// </summary>
        public ushort key
        {
            get { return SkillTemplateID; }
        }
    }
}
