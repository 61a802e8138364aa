/*
 * Loads tooltip rows into a list and, in Init, groups them by TIPID, so GetTipGroup returns every
 * row of one tip. Rows keep sheet order inside a group; ContentSequence is not used to sort them
 * here. Init reads _datasheet, so it must follow LoadData, and calling it again appends every row
 * again.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Data 
{
	public class ToolTipData : DataSource
	{
        private static ToolTipData _instance = null;
        private List<ToolTipTemplate> _datasheet = new List<ToolTipTemplate>();
        private Dictionary<int, ToolTipGroup> _tipsDict = new Dictionary<int, ToolTipGroup>(); 
		public ToolTipData()
		{
		}
			
		public static ToolTipData Instance()
		{
		    if (_instance == null)
		    {
		        _instance = new ToolTipData();
		    }	
		    return _instance;
		}

		override public void LoadFile()
		{
			base.LoadFile();

			LoadFileImpl("media/Data/Public_Tooltip.csv");
		}

        /// <summary>
        /// Logs an error and returns null when no row had this TIPID, including before Init has
        /// run.
        /// </summary>
        public ToolTipGroup GetTipGroup(int tipID)
        {
            ToolTipGroup group;
            _tipsDict.TryGetValue(tipID, out group);
            if (group == null)
            {
                Module.Log.Error("ToolTipData.GetTipGroup can't find the tipsID:" + tipID);
            }
            return group;
        }

		override public void LoadData()
		{
            LoadDataSheet<ToolTipTemplate>(_datasheet);
		}

        public override void Init()
        {
            base.Init();
            ToolTipGroup group;
            foreach (ToolTipTemplate tip in _datasheet)
            {
                // The first row of a TIPID creates its group.
                _tipsDict.TryGetValue(tip.TIPID, out group);
                if (group == null)
                {
                    group = new ToolTipGroup();
                    _tipsDict.Add(tip.TIPID, group);
                }
                group.AddToolTip(tip);
            }
        }
	}

    public class ToolTipGroup
    { 
        private List<ToolTipTemplate> _tips = new List<ToolTipTemplate>();

        /// <summary>
        /// Exposes the stored list itself, not a copy.
        /// </summary>
        public List<ToolTipTemplate> tips
        {
            get { return _tips; }
        }
        public void AddToolTip(ToolTipTemplate tip)
        {
            _tips.Add(tip);
        }
    }

    [Obfuscation(Exclude = true)]
	public class ToolTipTemplate
	{
		public int TIPID;
        public int ContentSequence;
        public string ContentInfo;
        public string ConditionContentInfo;
	}
}
