/*
 * Message 19860 returns a list of RoleIDAndName entries, while ReplyRoleInfo (19861) carries the
 * detail of a single role.
 */
using PKit;
using System.Collections.Generic;
using TELNERIO.Common.RoleDef;

namespace TELNERIO.Proto.OS2C_Common
{
    /**
     * role predefined list for user to choose
     */
    public class ReplyRoleList : Message
    {
        public const ushort __MSGID__ = 19860;

        public const uint __VHASH__ = 840582457u;

        /// <summary>
        /// Null until assigned, because the constructor initializes nothing.
        /// </summary>
        public List<RoleIDAndName> role_list;

        public ReplyRoleList()
        {
        }

        /// <summary>
        /// This is a list entry: the extra leading tag, the element tag, the name, then
        /// RoleIDAndName's type.
        /// </summary>
        public static readonly object[] __META__ = new object[] {
        (byte)111, (byte)102, "role_list", typeof(global::TELNERIO.Common.RoleDef.RoleIDAndName)
        };

        public override ushort messageID()
        {
            return 19860;
        }

        public override uint versionHash()
        {
            return __VHASH__;
        }

        public override object[] metaData()
        {
            return __META__;
        }
    }
}
