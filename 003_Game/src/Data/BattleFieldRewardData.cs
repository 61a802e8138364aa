using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Battle rewards by battle type, role level and score. A row applies to roles from its Level
    /// and to scores from its Score, up to the next row's.
    /// </summary>
    public class BattleFieldRewardData : DataSource
    {
        static BattleFieldRewardData _instance = null;
        private List<BattleFieldRewardTemplate> _datasheet = new List<BattleFieldRewardTemplate>();

        public static BattleFieldRewardData Instance()
        {
            if (_instance == null)
            {
                _instance = new BattleFieldRewardData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/BattleField_Reward.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<BattleFieldRewardTemplate>(_datasheet);
        }

        /// <summary>
        /// The row of the highest Level not above level, and within it the highest Score not above
        /// score. None logs an error and returns null.
        /// </summary>
        public BattleFieldRewardTemplate GetRewardTemplate(ushort type, ushort level, int score)
        {
            int rowLevel = -1;
            foreach (BattleFieldRewardTemplate row in _datasheet)
            {
                if (row.Type == type && row.Level <= level && row.Level > rowLevel)
                {
                    rowLevel = row.Level;
                }
            }
            BattleFieldRewardTemplate template = null;
            foreach (BattleFieldRewardTemplate row in _datasheet)
            {
                if (row.Type != type || row.Level != rowLevel || row.Score > score)
                {
                    continue;
                }
                if (template == null || row.Score > template.Score)
                {
                    template = row;
                }
            }
            if (template == null)
            {
                Module.Log.Error("BattleFieldRewardData.GetRewardTemplate can't find the template:" + type + "," + level + "," + score);
            }
            return template;
        }
    }

    public class BattleFieldRewardTemplate : TELNERIO.Common.InstFightDef.FactionBattleRewardTemplate
    {
    }
}
