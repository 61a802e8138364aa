using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Rank rewards of the activities. A row gives GiftID to ranks up to its Ranking, for roles
    /// from its RoleLevel up to the next RoleLevel of the same BattleType.
    /// </summary>
    public class ActivityRankRewardData : DataSource
    {
        static ActivityRankRewardData _instance = null;
        private List<ActivityRankRewardTemplate> _datasheet = new List<ActivityRankRewardTemplate>();

        public static ActivityRankRewardData Instance()
        {
            if (_instance == null)
            {
                _instance = new ActivityRankRewardData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Activity_RankReward.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<ActivityRankRewardTemplate>(_datasheet);
        }

        /// <summary>
        /// The row of the highest RoleLevel not above level, and within it the smallest Ranking not
        /// below rank. None logs an error and returns null.
        /// </summary>
        public ActivityRankRewardTemplate GetRewardTemplate(ushort battleType, ushort level, int rank)
        {
            int roleLevel = -1;
            foreach (ActivityRankRewardTemplate row in _datasheet)
            {
                if (row.BattleType == battleType && row.RoleLevel <= level && row.RoleLevel > roleLevel)
                {
                    roleLevel = row.RoleLevel;
                }
            }
            ActivityRankRewardTemplate template = null;
            foreach (ActivityRankRewardTemplate row in _datasheet)
            {
                if (row.BattleType != battleType || row.RoleLevel != roleLevel || row.Ranking < rank)
                {
                    continue;
                }
                if (template == null || row.Ranking < template.Ranking)
                {
                    template = row;
                }
            }
            if (template == null)
            {
                Module.Log.Error("ActivityRankRewardData.GetRewardTemplate can't find the template:" + battleType + "," + level + "," + rank);
            }
            return template;
        }
    }

    public class ActivityRankRewardTemplate : TELNERIO.Common.InstFightDef.ActivityRankRewardTemplate
    {
    }
}
