/*
 * Caches role names by role ID. AddPlayerInfo creates a PlayerInfo on first sight and afterwards
 * only overwrites its name, so a PlayerInfo obtained earlier from GetPlayerInfo shows later
 * renames. Nothing here removes entries.
 */
using System.Collections.Generic;

namespace World
{
    /// <summary>
    /// 玩家信息（角色ID对应的名字）
    /// </summary>
    public class PlayerInfo
    {
        public ulong roleID;
        public string roleName;
    }

    /// <summary>
    /// 记录见过的玩家（好友、帮会成员、视野、聊天、队伍），按角色ID查名字
    /// </summary>
    public class PlayerInfoManager : WorldSingleton<PlayerInfoManager>
    {
        Dictionary<ulong, PlayerInfo> _playerInfo = new Dictionary<ulong, PlayerInfo>();

        /// <summary>
        /// 添加或更新玩家名字
        /// </summary>
        public void AddPlayerInfo(ulong roleID, string roleName)
        {
            PlayerInfo info;
            if (!_playerInfo.TryGetValue(roleID, out info))
            {
                info = new PlayerInfo();
                info.roleID = roleID;
                _playerInfo.Add(roleID, info);
            }
            // A null or empty name is stored as given and replaces any earlier name.
            info.roleName = roleName;
        }

        /// <summary>
        /// 没有记录时返回null
        /// </summary>
        public PlayerInfo GetPlayerInfo(ulong roleID)
        {
            PlayerInfo info;
            // When the ID is missing, TryGetValue leaves info null, and that null is returned.
            _playerInfo.TryGetValue(roleID, out info);
            return info;
        }
    }
}
