/*
 * Declares the shortcut-bar messages, IDs 7170 to 7172. NotifyShortcutInit carries the group and
 * slot lists between the field-less AutoTransferStart and AutoTransferEnd, and all three use the
 * literal messageID, versionHash and static __META__ pattern.
 */
namespace TELNERIO.Proto.SS2C_Shortcut
{
    public class AutoTransferStart : PKit.Message
    {
        /// <summary>
        /// 7170, the lowest ID in this namespace.
        /// </summary>
        public const ushort __MSGID__ = 7170;

        public const uint __VHASH__ = 2589779283;


        public AutoTransferStart()
        {
        }
        public static readonly object[] __META__ = new object []
        {
        };

        public override ushort messageID()
        {
             return  7170;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    } //end class

    /// <summary>
    /// 快捷栏初始化信息
    /// </summary>
    public class NotifyShortcutInit : PKit.Message
    {
        public const ushort __MSGID__ = 7171;

        public const uint __VHASH__ = 332001725;

        /// <summary>
        /// The constructor creates neither list, so both groups and slots start out null and have
        /// to be assigned before use.
        /// </summary>
        public System.Collections.Generic.List<TELNERIO.Common.ShortcutDef.GroupInfo> groups; //分组信息

        public System.Collections.Generic.List<TELNERIO.Common.ShortcutDef.SlotInfo> slots; //槽信息


        public NotifyShortcutInit()
        {
        }
        /// <summary>
        /// Two four-element list entries, each made of 111, 102, the name and the element Type, for
        /// eight elements in all.
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
            (byte)111,(byte)102,"groups", typeof(TELNERIO.Common.ShortcutDef.GroupInfo) ,(byte)111,(byte)102,"slots", typeof(TELNERIO.Common.ShortcutDef.SlotInfo)
        };

        public override ushort messageID()
        {
             return  7171;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    } //end class

    /// <summary>
    /// Closes the range at 7172 and shares its __VHASH__ and class name with the other
    /// AutoTransferEnd classes.
    /// </summary>
    public class AutoTransferEnd : PKit.Message
    {
        public const ushort __MSGID__ = 7172;

        public const uint __VHASH__ = 2296468483;


        public AutoTransferEnd()
        {
        }
        public static readonly object[] __META__ = new object []
        {
        };

        public override ushort messageID()
        {
             return  7172;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             return __META__;
        }

    } //end class

} //end namespace
