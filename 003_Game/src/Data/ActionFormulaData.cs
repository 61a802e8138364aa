using System.Collections.Generic;
using TELNERIO.Common.PublicActionDef;

namespace Data
{
    /// <summary>
    /// Price formulas of the public actions, keyed by ID: p0 + p1 * n + p2 * n * n for the n-th
    /// use, capped at MaxValue when MaxValue is above zero.
    /// </summary>
    public class ActionFormulaData : DataSource
    {
        static ActionFormulaData _instance = null;
        private Dictionary<ushort, ActionFormulaTemplate> _datasheet = new Dictionary<ushort, ActionFormulaTemplate>();

        public static ActionFormulaData Instance()
        {
            if (_instance == null)
            {
                _instance = new ActionFormulaData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Public_ActionFormula.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ushort, ActionFormulaTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing ID logs an error and gives 0.
        /// </summary>
        public int GetFormulaResult(int id, int count)
        {
            ActionFormulaTemplate template;
            _datasheet.TryGetValue((ushort)id, out template);
            if (template == null)
            {
                Module.Log.Error("ActionFormulaData.GetFormulaResult can't find the template:" + id);
                return 0;
            }
            long value = template.p0 + (long)template.p1 * count + (long)template.p2 * count * count;
            if (template.MaxValue > 0 && value > template.MaxValue)
            {
                value = template.MaxValue;
            }
            return (int)value;
        }
    }

    public class ActionFormulaTemplate : PublicActionFormulaTemplate
    {
        public ushort key
        {
            get { return ID; }
        }
    }
}
