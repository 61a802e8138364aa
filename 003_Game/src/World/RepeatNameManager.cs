using System.Collections.Generic;

namespace World
{
    /// <summary>
    /// One role or guild that answered a name query.
    /// </summary>
    public class RepeatName
    {
        public ulong roleID;
        public string roleName;
        public string platform;
        public string portal;
        public string accountName;
    }

    /// <summary>
    /// The matches of the last name query, in the order the server gave them, and whether a query
    /// is still waiting for its answer.
    /// </summary>
    public class RepeatNameManager : WorldSingleton<RepeatNameManager>
    {
        private bool m_quering;
        public List<RepeatName> RepeatNameList = new List<RepeatName>();

        public void SetQuering(bool quering)
        {
            m_quering = quering;
        }

        public bool GetQuering()
        {
            return m_quering;
        }

        public void AddRepeatName(ulong id, string name, string platform, string portal, string accountName = null)
        {
            RepeatName info = new RepeatName();
            info.roleID = id;
            info.roleName = name;
            info.platform = platform;
            info.portal = portal;
            info.accountName = accountName;
            RepeatNameList.Add(info);
        }

        public void RemoveAllRepeatName()
        {
            RepeatNameList.Clear();
        }

        public RepeatName GetRepeatNameByIndex(int index)
        {
            if (index < 0 || index >= RepeatNameList.Count)
                return null;
            return RepeatNameList[index];
        }
    }
}
