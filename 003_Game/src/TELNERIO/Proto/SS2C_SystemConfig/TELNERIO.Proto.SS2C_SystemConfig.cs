/*
 * Declares the system-configuration message sent to initialise a client's settings, placed between
 * AutoTransferStart (7150) and AutoTransferEnd (7152). NotifySystemConfigInit bundles a ulong
 * value, two lists of structured entries, one CommonConfig value and a string. All of these are
 * described to the serializer through its __META__ table in declaration order.
 */
namespace TELNERIO.Proto.SS2C_SystemConfig
{
    using PKit;
    using System.Collections.Generic;

    public class AutoTransferStart : Message
    {

        public const ushort __MSGID__ = 7150;
        public const uint __VHASH__ = 2589779283;

        public AutoTransferStart()
        {
        }


        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 7150;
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



    public class NotifySystemConfigInit : Message
    {

        public const ushort __MSGID__ = 7151;
        public const uint __VHASH__ = 132050286;
        public ulong system_config = default( ulong );
        /// <summary>
        /// Both list fields in this class start as null. Only the scalar, string and nested-value
        /// fields get explicit defaults.
        /// </summary>
        public List<global::TELNERIO.Common.SystemConfigDef.HotKeyInfo> hotkeys;
        public global::TELNERIO.Common.SystemConfigDef.CommonConfig common_cfg = default( global::TELNERIO.Common.SystemConfigDef.CommonConfig );
        public List<global::TELNERIO.Common.AuxBotDef.AuxBoxValueNode> aux_box_values;
        /// <summary>
        /// default(string) is null, not an empty string, so an unset value stays null.
        /// </summary>
        public string aux_box_teamates = default( string );


        public NotifySystemConfigInit()
        {
        }


        /// <summary>
        /// Each list field takes two entries: a standalone list tag, then a typed entry giving the
        /// field name and its element Type. common_cfg has a typed entry without the list tag,
        /// which is how a single nested value is told apart from a list of them.
        /// </summary>
        public static readonly object[] __META__ = 
        {
                (byte)16, "system_config",
                (byte)111,
                (byte)102, "hotkeys", typeof(global::TELNERIO.Common.SystemConfigDef.HotKeyInfo),
                (byte)102, "common_cfg", typeof(global::TELNERIO.Common.SystemConfigDef.CommonConfig),
                (byte)111,
                (byte)102, "aux_box_values", typeof(global::TELNERIO.Common.AuxBotDef.AuxBoxValueNode),
                (byte)31, "aux_box_teamates"
        };

        public override ushort messageID()
        {
            return 7151;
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



    public class AutoTransferEnd : Message
    {

        public const ushort __MSGID__ = 7152;
        public const uint __VHASH__ = 2296468483;

        public AutoTransferEnd()
        {
        }


        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 7152;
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
