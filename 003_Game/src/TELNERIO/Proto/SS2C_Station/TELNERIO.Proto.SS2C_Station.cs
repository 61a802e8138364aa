/*
 * Declares two int result-code sets, one for opening a station and one for travelling, plus the
 * station messages with IDs 7391 to 7395. AutoTransferStart opens the range and AutoTransferEnd
 * closes it. Each message class reports its ID, version hash and __META__ field table through the
 * three Message overrides and holds no logic.
 */
namespace TELNERIO.Proto.SS2C_Station
{
    using PKit;
    using System.Collections.Generic;

    /// <summary>
    /// Holds codes 0 to 3, and MAX = 4 is one past the last, so a code c is in range when c &lt;
    /// MAX. INVALID = 0 equals the value of an unassigned ushort field.
    /// </summary>
    public class StationOpenResult
    {

        public const int INVALID = 0;
        public const int SUCCESS = 1;
        public const int BAD_DISTANCE = 2;
        public const int REPEAT_OPEN = 3;
        public const int MAX = 4;
    };



    /// <summary>
    /// Here SUCCESS is 2 and 1 means MONEY_LIMIT, unlike StationOpenResult. Compare against the
    /// named constant; do not assume 1 means success. MAX = 3 bounds the range.
    /// </summary>
    public class StationTravelResult
    {

        public const int INVALID = 0;
        public const int MONEY_LIMIT = 1;
        public const int SUCCESS = 2;
        public const int MAX = 3;
    };



    public class AutoTransferStart : Message
    {

        public const ushort __MSGID__ = 7391;
        public const uint __VHASH__ = 2589779283;

        public AutoTransferStart()
        {
        }


        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 7391;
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



    public class NotifyStationOpenResult : Message
    {

        public const ushort __MSGID__ = 7392;
        public const uint __VHASH__ = 1707317781;
        /// <summary>
        /// Defaults to 0, which equals StationOpenResult.INVALID, when the sender leaves it unset.
        /// </summary>
        public ushort result = default( ushort );
        public ushort station_id = default( ushort );


        public NotifyStationOpenResult()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)12, "result",
                (byte)12, "station_id"
        };

        public override ushort messageID()
        {
            return 7392;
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



    public class NotifyStationTravelResult : Message
    {

        public const ushort __MSGID__ = 7393;
        public const uint __VHASH__ = 3567759333;
        /// <summary>
        /// A single ushort code. The StationTravelResult values 0 to 2 fit within it.
        /// </summary>
        public ushort ret = default( ushort );


        public NotifyStationTravelResult()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)12, "ret"
        };

        public override ushort messageID()
        {
            return 7393;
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



    public class NotifyInitStationInfo : Message
    {

        public const ushort __MSGID__ = 7394;
        public const uint __VHASH__ = 1934996394;
        /// <summary>
        /// Not initialized, so the list is null until it is assigned, and a consumer must check for
        /// null before iterating.
        /// </summary>
        public List<ushort> station;


        public NotifyInitStationInfo()
        {
        }


        /// <summary>
        /// For this list of primitives, the element tag follows the list tag directly before the
        /// name. Lists of structured types in the other files use a separate typed entry instead.
        /// </summary>
        public static readonly object[] __META__ = 
        {
                (byte)111, (byte)12, "station"
        };

        public override ushort messageID()
        {
            return 7394;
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
    /// Shares its version hash with the AutoTransferEnd classes in the other namespaces; only the
    /// ID (7395 here) differs.
    /// </summary>
    public class AutoTransferEnd : Message
    {

        public const ushort __MSGID__ = 7395;
        public const uint __VHASH__ = 2296468483;

        public AutoTransferEnd()
        {
        }


        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 7395;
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
