/*
 * Serves scenario dialogue lines from one lazily created instance. LoadFile names the scenario
 * CSV, LoadData passes the int-keyed dictionary to LoadDataSheet, and GetScenarioTemplate finds a
 * line by its ID. ScenarioTemplate carries a line's name, text, sound, left and right models, and
 * the ID of the line that follows.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data
{
    /// <summary>
    /// Scenario dialogue lines keyed by ID; NextID chains them, 0 ends a chain.
    /// </summary>
    public class ScenarioTemplateData : DataSource
    {
        static ScenarioTemplateData _instance = null;
        private Dictionary<int, ScenarioTemplate> _datasheet = new Dictionary<int, ScenarioTemplate>();

        public static ScenarioTemplateData Instance()
        {
            if (_instance == null)
            {
                _instance = new ScenarioTemplateData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Scenario_Template.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<int, ScenarioTemplate>(_datasheet);
        }

        public ScenarioTemplate GetScenarioTemplate(int id)
        {
            ScenarioTemplate template;
            // TryGetValue leaves template null on a miss, so the null test below catches the miss
            // and the same null reaches the caller; code following NextID therefore needs a null
            // check at each step.
            _datasheet.TryGetValue(id, out template);
            if (template == null)
            {
                Module.Log.Error("ScenarioTemplateData.GetScenarioTemplate can't find the template:" + id);
            }
            return template;
        }
    }

    [Obfuscation(Exclude = true)]
    public class ScenarioTemplate
    {
        /// <summary>
        /// Dictionary key; must stay equal to ID.
        /// </summary>
        public int key
        {
            get { return ID; }
        }

        public int ID;
        public int NextID;
        public int CompleteTrigger;
        public string Name;
        public string Text;
        public string Sound;
        public string ModelLeft;
        public string ModelRight;
    }
}
