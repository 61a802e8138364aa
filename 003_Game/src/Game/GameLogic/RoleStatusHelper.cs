/*
 * Packs a role status into a ushort. Bit 0x80 is a name-repeat flag and the other bits hold the
 * base status: FS_NORMAL, FS_DELETING or FS_DELETED. The helpers read or change one part without
 * touching the other.
 */
namespace Game.GameLogic
{
    public class RoleStatusHelper
    {
        #region definations
        // 角色的基本状态
        public const ushort FS_NORMAL = 0;    ///< 角色正常
        public const ushort FS_DELETING = 1;    ///< 角色被删除，但处于冻结期
        public const ushort FS_DELETED = 2;    ///< 角色被删除，无法取回
        #endregion

        public static ushort GetRoleBaseStatus(ushort status)
        {
            // Clears only bit 0x80. For example, 0x81 gives 1, which is deleting.
            return (ushort)(status & ~0x80);
        }
        /// <summary>
        /// 判断 名字是否重复
        /// </summary>
        public static bool IsNameRepeat(ushort status)
        {
            return ((status & 0x80) != 0);
        }
        /// <summary>
        /// 清除重名标记
        /// </summary>
        public static void UnsetNameRepeat(ref ushort status)
        {
            status = (ushort)(status & ~0x80);
        }
        /// <summary>
        /// 设置角色基本状态
        /// </summary>
        public static void SetBaseRoleStatus(ref ushort status, ushort baseStatus)
        {
            // Any other base value is ignored and status is left unchanged.
            if (!((baseStatus == FS_NORMAL) || (baseStatus == FS_DELETING) || (baseStatus == FS_DELETED)))
            {
                return;
            }
            // Keeps only the flag bit, then ORs in the new base. For example, 0x81 set to 2
            // becomes 0x82.
            status = (ushort)(status & 0x80);
            status = (ushort)(status | baseStatus);
        }
        /// <summary>
        /// 角色状态 处于删除状态
        /// </summary>
        public static bool IsDeleting(ushort status)
        {
            return (GetRoleBaseStatus(status) == FS_DELETING);
        }
        /// <summary>
        /// 角色状态处于已经删除状态（不可恢复）
        /// </summary>
        public static bool IsDeleted(ushort status)
        {
            return (GetRoleBaseStatus(status) == FS_DELETED);
        }
    }

}
