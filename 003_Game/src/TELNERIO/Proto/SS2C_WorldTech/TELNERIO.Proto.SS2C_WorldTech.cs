/*
 * Declares the world-technology donation messages with IDs 2090 to 2093, between AutoTransferStart
 * and AutoTransferEnd. NotifyWTechDonationErr pairs an error code with a tech id, and
 * NotifyRemainWTechDonationCount carries a single remaining count. Both expose their fields to the
 * serializer through __META__ in declaration order.
 */
namespace TELNERIO.Proto.SS2C_WorldTech
{
    using PKit;

    public class AutoTransferStart : Message
    {

        public const ushort __MSGID__ = 2090;
        public const uint __VHASH__ = 2589779283;

        public AutoTransferStart()
        {
        }


        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 2090;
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



    public class NotifyWTechDonationErr : Message
    {

        public const ushort __MSGID__ = 2091;
        public const uint __VHASH__ = 2030378979;
        /// <summary>
        /// No error-code table is declared in this file. Both this field and tech_id default to 0.
        /// </summary>
        public ushort err_code = default( ushort );
        public ushort tech_id = default( ushort );


        public NotifyWTechDonationErr()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)12, "err_code",
                (byte)12, "tech_id"
        };

        public override ushort messageID()
        {
            return 2091;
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



    public class NotifyRemainWTechDonationCount : Message
    {

        public const ushort __MSGID__ = 2092;
        public const uint __VHASH__ = 2186982344;
        /// <summary>
        /// A ushort, so the count tops out at 65535. An unset message reports 0.
        /// </summary>
        public ushort remain_wtech_donation_count = default( ushort );


        public NotifyRemainWTechDonationCount()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)12, "remain_wtech_donation_count"
        };

        public override ushort messageID()
        {
            return 2092;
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



    /// <summary>
    /// Like the other AutoTransferEnd classes, it has no fields and shares their version hash; its
    /// ID is 2093.
    /// </summary>
    public class AutoTransferEnd : Message
    {

        public const ushort __MSGID__ = 2093;
        public const uint __VHASH__ = 2296468483;

        public AutoTransferEnd()
        {
        }


        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 2093;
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
