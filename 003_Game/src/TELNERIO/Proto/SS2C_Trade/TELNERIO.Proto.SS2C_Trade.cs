/*
 * Declares the messages for a two-party trade with IDs 7341 to 7367, between AutoTransferStart and
 * AutoTransferEnd, plus two int constant sets for per-operation and final trade outcomes. A start
 * notice carries one aoi_id. Field-less Reply and Notify classes signal lock, unlock, confirm and
 * break, and one Notify signals closing. Operater messages refer to trade entries by a type code,
 * a global_index and a trade_index. Observer messages instead carry the full item or pet data for
 * a trade_index, and both sides have separate money and smoney updates. Every class holds data
 * only and exposes its ID, hash and __META__ field list through the Message overrides.
 */
namespace TELNERIO.Proto.SS2C_Trade
{
    using PKit;

    /// <summary>
    /// Codes run from 0 through 5, and MAX = 6 is one past the last, so a value v is a known code
    /// when v &lt; MAX. INVALID = 0 matches an unset ushort field.
    /// </summary>
    public class TradeOpResult
    {

        public const int INVALID = 0;
        public const int SUCCESS = 1;
        public const int DISTANCE_LIMTI = 2;
        public const int ITEM_STATUS_LIMTI = 3;
        public const int PET_STATUS_LIMTI = 4;
        public const int NOTHING = 5;
        public const int MAX = 6;
    };



    /// <summary>
    /// Thirteen codes, 0 through 12, with MAX = 13. Money and smoney each have their own pair of
    /// limit and overflow codes: 9 and 10 for money, 11 and 12 for smoney.
    /// </summary>
    public class TradeResult
    {

        public const int INVALID = 0;
        public const int SUCCESS = 1;
        public const int CONTAINER_FULL = 2;
        public const int ITEM_INVALID = 3;
        public const int QUEST_ITEM_LIMIT = 4;
        public const int ITEM_BIND_LIMIT = 5;
        public const int ITEM_COUNT_LIMIT = 6;
        public const int PET_CONTAINER_FULL = 7;
        public const int PET_INVALID = 8;
        public const int MONEY_LIMIT = 9;
        public const int MONEY_OVER_FLOW = 10;
        public const int SMONEY_LIMIT = 11;
        public const int SMONEY_OVER_FLOW = 12;
        public const int MAX = 13;
    };



    public class AutoTransferStart : Message
    {

        public const ushort __MSGID__ = 7341;
        public const uint __VHASH__ = 2589779283;

        public AutoTransferStart()
        {
        }


        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 7341;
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
    /// The only payload is one aoi_id, which defaults to 0 when unset.
    /// </summary>
    public class NotifyStartTrade : Message
    {

        public const ushort __MSGID__ = 7342;
        public const uint __VHASH__ = 182030533;
        public ulong aoi_id = default( ulong );


        public NotifyStartTrade()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)16, "aoi_id"
        };

        public override ushort messageID()
        {
            return 7342;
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



    public class NotifyTradeOpFail : Message
    {

        public const ushort __MSGID__ = 7343;
        public const uint __VHASH__ = 271290215;
        /// <summary>
        /// A ushort code. The TradeOpResult constants 0 to 5 all fit in it.
        /// </summary>
        public ushort trade_op_result = default( ushort );


        public NotifyTradeOpFail()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)12, "trade_op_result"
        };

        public override ushort messageID()
        {
            return 7343;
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
    /// First of four Reply and Notify pairs (lock, unlock, confirm, break) that declare no fields.
    /// Each pair conveys its event only through its ID. The Reply takes the even ID and the Notify
    /// the next odd one, for example 7344 and 7345 here, then 7350 and 7351 for break.
    /// </summary>
    public class ReplyLockTrade : Message
    {

        public const ushort __MSGID__ = 7344;
        public const uint __VHASH__ = 115229231;

        public ReplyLockTrade()
        {
        }


        /// <summary>
        /// An empty field table, as in every other field-less class in this file.
        /// </summary>
        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 7344;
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
    /// Notify half of the lock pair. It differs from ReplyLockTrade only in its ID and hash.
    /// </summary>
    public class NotifyLockTrade : Message
    {

        public const ushort __MSGID__ = 7345;
        public const uint __VHASH__ = 1166971087;

        public NotifyLockTrade()
        {
        }


        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 7345;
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
    /// Reply half of the unlock pair, ID 7346, with no fields.
    /// </summary>
    public class ReplyUnLockTrade : Message
    {

        public const ushort __MSGID__ = 7346;
        public const uint __VHASH__ = 1182972570;

        public ReplyUnLockTrade()
        {
        }


        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 7346;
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



    public class NotifyUnLockTrade : Message
    {

        public const ushort __MSGID__ = 7347;
        public const uint __VHASH__ = 1881258462;

        public NotifyUnLockTrade()
        {
        }


        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 7347;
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
    /// Reply half of the confirm pair, ID 7348. Like the other pairs, it has no payload.
    /// </summary>
    public class ReplyConfirmTrade : Message
    {

        public const ushort __MSGID__ = 7348;
        public const uint __VHASH__ = 1776824863;

        public ReplyConfirmTrade()
        {
        }


        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 7348;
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



    public class NotifyConfirmTrade : Message
    {

        public const ushort __MSGID__ = 7349;
        public const uint __VHASH__ = 409932949;

        public NotifyConfirmTrade()
        {
        }


        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 7349;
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
    /// Reply half of the break pair, ID 7350.
    /// </summary>
    public class ReplyBreakTrade : Message
    {

        public const ushort __MSGID__ = 7350;
        public const uint __VHASH__ = 2206547482;

        public ReplyBreakTrade()
        {
        }


        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 7350;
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



    public class NotifyBreakTrade : Message
    {

        public const ushort __MSGID__ = 7351;
        public const uint __VHASH__ = 600607920;

        public NotifyBreakTrade()
        {
        }


        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 7351;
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
    /// Has no Reply counterpart in this file and, like the pairs above it, no fields.
    /// </summary>
    public class NotifyCloseTrade : Message
    {

        public const ushort __MSGID__ = 7352;
        public const uint __VHASH__ = 4085747250;

        public NotifyCloseTrade()
        {
        }


        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 7352;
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
    /// Adds an entry on the Operater side, named by a type code, a ulong global_index and a ushort
    /// trade_index rather than by full item or pet data.
    /// </summary>
    public class NotifyAddOperaterTradeInfo : Message
    {

        public const ushort __MSGID__ = 7353;
        public const uint __VHASH__ = 897834238;
        public ushort type = default( ushort );
        public ulong global_index = default( ulong );
        public ushort trade_index = default( ushort );


        public NotifyAddOperaterTradeInfo()
        {
        }


        /// <summary>
        /// The order type, global_index, trade_index follows the field declarations.
        /// NotifyDelOperaterTradeInfo uses the same layout, but the Replace message does not.
        /// </summary>
        public static readonly object[] __META__ = 
        {
                (byte)12, "type",
                (byte)16, "global_index",
                (byte)12, "trade_index"
        };

        public override ushort messageID()
        {
            return 7353;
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
    /// Same three fields and meta layout as the Add message; only the ID (7354) and the hash
    /// differ.
    /// </summary>
    public class NotifyDelOperaterTradeInfo : Message
    {

        public const ushort __MSGID__ = 7354;
        public const uint __VHASH__ = 511442373;
        public ushort type = default( ushort );
        public ulong global_index = default( ulong );
        public ushort trade_index = default( ushort );


        public NotifyDelOperaterTradeInfo()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)12, "type",
                (byte)16, "global_index",
                (byte)12, "trade_index"
        };

        public override ushort messageID()
        {
            return 7354;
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
    /// The Replace variant puts trade_index before the index field and names it new_global_index,
    /// so its layout is not interchangeable with Add and Del.
    /// </summary>
    public class NotifyReplaceOperaterTradeInfo : Message
    {

        public const ushort __MSGID__ = 7355;
        public const uint __VHASH__ = 3679818239;
        public ushort type = default( ushort );
        public ushort trade_index = default( ushort );
        public ulong new_global_index = default( ulong );


        public NotifyReplaceOperaterTradeInfo()
        {
        }


        /// <summary>
        /// Follows the Replace field order: type, then trade_index, then new_global_index.
        /// </summary>
        public static readonly object[] __META__ = 
        {
                (byte)12, "type",
                (byte)12, "trade_index",
                (byte)16, "new_global_index"
        };

        public override ushort messageID()
        {
            return 7355;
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



    public class NotifyUpdateOperaterMoney : Message
    {

        public const ushort __MSGID__ = 7356;
        public const uint __VHASH__ = 1797250916;
        /// <summary>
        /// money is a uint, so it ranges from 0 to 4294967295, narrower than the ulong indices.
        /// </summary>
        public uint money = default( uint );


        public NotifyUpdateOperaterMoney()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)14, "money"
        };

        public override ushort messageID()
        {
            return 7356;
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



    public class NotifyUpdateOperaterSmoney : Message
    {

        public const ushort __MSGID__ = 7357;
        public const uint __VHASH__ = 1296097152;
        /// <summary>
        /// smoney gets its own message and its own uint field rather than sharing the money
        /// message.
        /// </summary>
        public uint smoney = default( uint );


        public NotifyUpdateOperaterSmoney()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)14, "smoney"
        };

        public override ushort messageID()
        {
            return 7357;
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
    /// Observer side: instead of a global_index, it carries the full ItemInstData for the slot at
    /// trade_index.
    /// </summary>
    public class NotifyAddObserverItemInfo : Message
    {

        public const ushort __MSGID__ = 7358;
        public const uint __VHASH__ = 1078128810;
        public ushort trade_index = default( ushort );
        /// <summary>
        /// default(ItemInstData) is null if that type is a class, so an unfilled message carries no
        /// item.
        /// </summary>
        public global::TELNERIO.Common.ItemDataDef.ItemInstData item = default( global::TELNERIO.Common.ItemDataDef.ItemInstData );


        public NotifyAddObserverItemInfo()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)12, "trade_index",
                (byte)102, "item", typeof(global::TELNERIO.Common.ItemDataDef.ItemInstData)
        };

        public override ushort messageID()
        {
            return 7358;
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
    /// Pet counterpart of NotifyAddObserverItemInfo, with the same two-field shape but a PetInst
    /// value.
    /// </summary>
    public class NotifyAddObserverPetInfo : Message
    {

        public const ushort __MSGID__ = 7359;
        public const uint __VHASH__ = 3155321095;
        public ushort trade_index = default( ushort );
        public global::TELNERIO.Common.PetInstDef.PetInst pet = default( global::TELNERIO.Common.PetInstDef.PetInst );


        public NotifyAddObserverPetInfo()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)12, "trade_index",
                (byte)102, "pet", typeof(global::TELNERIO.Common.PetInstDef.PetInst)
        };

        public override ushort messageID()
        {
            return 7359;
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
    /// Carries only trade_index, so this one message removes an observer entry whether it held an
    /// item or a pet.
    /// </summary>
    public class NotifyDelObserverTradeInfo : Message
    {

        public const ushort __MSGID__ = 7360;
        public const uint __VHASH__ = 1758014084;
        public ushort trade_index = default( ushort );


        public NotifyDelObserverTradeInfo()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)12, "trade_index"
        };

        public override ushort messageID()
        {
            return 7360;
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
    /// Reuses the exact field shape of NotifyAddObserverItemInfo; only the ID (7361) and the hash
    /// set it apart.
    /// </summary>
    public class NotifyReplaceObserverItemInfo : Message
    {

        public const ushort __MSGID__ = 7361;
        public const uint __VHASH__ = 3762016643;
        public ushort trade_index = default( ushort );
        public global::TELNERIO.Common.ItemDataDef.ItemInstData item = default( global::TELNERIO.Common.ItemDataDef.ItemInstData );


        public NotifyReplaceObserverItemInfo()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)12, "trade_index",
                (byte)102, "item", typeof(global::TELNERIO.Common.ItemDataDef.ItemInstData)
        };

        public override ushort messageID()
        {
            return 7361;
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
    /// Reuses the shape of NotifyAddObserverPetInfo with ID 7362.
    /// </summary>
    public class NotifyReplaceObserverPetInfo : Message
    {

        public const ushort __MSGID__ = 7362;
        public const uint __VHASH__ = 1463817919;
        public ushort trade_index = default( ushort );
        public global::TELNERIO.Common.PetInstDef.PetInst pet = default( global::TELNERIO.Common.PetInstDef.PetInst );


        public NotifyReplaceObserverPetInfo()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)12, "trade_index",
                (byte)102, "pet", typeof(global::TELNERIO.Common.PetInstDef.PetInst)
        };

        public override ushort messageID()
        {
            return 7362;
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



    public class NotifyUpdateObserverMoney : Message
    {

        public const ushort __MSGID__ = 7363;
        public const uint __VHASH__ = 2473039760;
        /// <summary>
        /// A uint like the Operater money field, with the same 0 to 4294967295 range.
        /// </summary>
        public uint money = default( uint );


        public NotifyUpdateObserverMoney()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)14, "money"
        };

        public override ushort messageID()
        {
            return 7363;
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



    public class NotifyUpdateObserverSmoney : Message
    {

        public const ushort __MSGID__ = 7364;
        public const uint __VHASH__ = 1167575779;
        /// <summary>
        /// Observer counterpart of NotifyUpdateOperaterSmoney.
        /// </summary>
        public uint smoney = default( uint );


        public NotifyUpdateObserverSmoney()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)14, "smoney"
        };

        public override ushort messageID()
        {
            return 7364;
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



    public class NotifyTradeResult : Message
    {

        public const ushort __MSGID__ = 7365;
        public const uint __VHASH__ = 411380377;
        /// <summary>
        /// A ushort outcome. The TradeResult codes 0 to 12 fit in it, and 0 (INVALID) is what an
        /// unset field reads as.
        /// </summary>
        public ushort trade_result = default( ushort );


        public NotifyTradeResult()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)12, "trade_result"
        };

        public override ushort messageID()
        {
            return 7365;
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



    public class NotifyTradeTax : Message
    {

        public const ushort __MSGID__ = 7366;
        public const uint __VHASH__ = 323792867;
        /// <summary>
        /// A ushort, so the value tops out at 65535. It defaults to 0.
        /// </summary>
        public ushort trade_tax = default( ushort );


        public NotifyTradeTax()
        {
        }


        public static readonly object[] __META__ = 
        {
                (byte)12, "trade_tax"
        };

        public override ushort messageID()
        {
            return 7366;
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
    /// Closes the trade ID range at 7367 and shares its version hash with the other AutoTransferEnd
    /// classes.
    /// </summary>
    public class AutoTransferEnd : Message
    {

        public const ushort __MSGID__ = 7367;
        public const uint __VHASH__ = 2296468483;

        public AutoTransferEnd()
        {
        }


        public static readonly object[] __META__ = {};

        public override ushort messageID()
        {
            return 7367;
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
