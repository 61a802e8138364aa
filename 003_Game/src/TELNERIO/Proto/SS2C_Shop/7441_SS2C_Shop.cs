/*
 * Declares the shop messages, IDs 7441 to 7452, along with three classes of int constants:
 * ReasonType, ResultType and OpenCarryShopResult. The constant classes hold only const fields,
 * which C# makes static, so they are read through the class name. Messages carry codes such as
 * reason_type in ushort fields, which widen implicitly to int when compared. The message classes
 * use the literal messageID, versionHash and static __META__ pattern. Success is 1 in ReasonType
 * and ResultType but 0 in OpenCarryShopResult.
 */
namespace TELNERIO.Proto.SS2C_Shop
{
    /// <summary>
    /// 商店返回错误原因
    /// </summary>
    public class ReasonType
    {
        /// <summary>
        /// Codes run from 0 to 4, and 0 means INVALID, so a zero value does not read as success.
        /// </summary>
        public const int INVALID = 0;

        public const int SUCCESS = 1;

        public const int MONEY_LIMIT = 2;

        public const int SMONEY_LIMIT = 3;

        public const int TECHNOLOGY_CONTENT_LIMIT = 4;

        /// <summary>
        /// One past the last real code and not a code itself: with MAX = 5, the valid codes are 0
        /// through 4.
        /// </summary>
        public const int MAX = 5;

        /// <summary>
        /// Nothing to construct: every member is a const, so an instance holds no state.
        /// </summary>
        public ReasonType()
        {
        }
    }//end class

    /// <summary>
    /// 操作具体错误
    /// </summary>
    public class ResultType
    {
        /// <summary>
        /// Opens the same way as ReasonType, with 0 as INVALID and 1 as SUCCESS. Codes 2 and 3 also
        /// share their names with ReasonType's codes 2 and 3.
        /// </summary>
        public const int INVALID = 0;

        public const int SUCCESS = 1;

        public const int MONEY_LIMIT = 2; //金钱不足

        public const int SMONEY_LIMIT = 3; //银两不足

        public const int FAME_LIMIT = 4; //声望不足

        public const int ITEM_LIMIT = 5; //售卖物品数量不足

        public const int GROUPCONTRIBUTION_LIMIT = 6; //职务贡献不足

        public const int ACTIVE_DEGREE_LIMIT = 7; // 活跃度不足

        public const int ITEM_OWN_COUNT_LIMT = 8; //拥有该物品数达到上限

        public const int BAG_LIMIT = 9; // 包裹空间不足

        public const int STOCK_LIMIT = 10; // 库存不足

        public const int ITEM_LOCK = 11;

        public const int ARENA_CREDIT_LIMIT = 12; // 擂台战功不足

        public const int ARENA_POINT_LIMIT = 13; // 擂台荣誉不足

        public const int SONG_JIN_CONSUMABLE_SCORE_LIMIT = 14; // 宋金消耗兑换积分不足

        public const int FACTION_CREDIT_VALUE_LIMIT = 15; // 国家战功不足

        public const int LADDER_CREDIT_VALUE_LIMIT = 16; // 天梯战功不足

        public const int JOB_CONTRIBUTION_VALUE_LIMIT = 17; // 正邪阶段任务贡献值不足

        public const int SELL_LIMIT = 18; // 无法出售该物品

        public const int MONEY_OVERFLOW = 19;

        public const int NOTHING = 20;

        /// <summary>
        /// One past NOTHING (20), so valid codes are 0 through 20. Every value is a literal, so a
        /// new code would take 21 and MAX would have to be moved to 22 by hand.
        /// </summary>
        public const int MAX = 21;

        public ResultType()
        {
        }
    }//end class

    public class OpenCarryShopResult
    {
        /// <summary>
        /// Zero means success here, the reverse of ReasonType and ResultType, where 0 is INVALID.
        /// </summary>
        public const int SUCCESS = 0;

        public const int FAIL_VIP_LIMIT = 1; // vip等级不支持随身商店

        public OpenCarryShopResult()
        {
        }
    }//end class

    /// <summary>
    /// 7441 opens this namespace's ID range; __VHASH__ matches the other AutoTransferStart classes.
    /// </summary>
    public class AutoTransferStart : PKit.Message
    {
        public const ushort __MSGID__ = 7441;

        public const uint __VHASH__ = 2589779283;


        public AutoTransferStart()
        {
        }
        public static readonly object[] __META__ = new object []
        {
        };

        public override ushort messageID()
        {
             return  7441;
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
    /// Two fields, encoded as a code-16 pair for npc_aoi_id followed by a code-12 pair for shop_id.
    /// </summary>
    public class NotifyOpenShop : PKit.Message
    {
        public const ushort __MSGID__ = 7442;

        public const uint __VHASH__ = 3019774359;

        /// <summary>
        /// Unsigned 64-bit, table code 16.
        /// </summary>
        public ulong npc_aoi_id;

        public ushort shop_id;


        /// <summary>
        /// Leaves npc_aoi_id and shop_id at 0.
        /// </summary>
        public NotifyOpenShop()
        {
        }
        public static readonly object[] __META__ = new object []
        {
            (byte)16,"npc_aoi_id" ,(byte)12,"shop_id" 
        };

        public override ushort messageID()
        {
             // Literal 7442, mirroring __MSGID__.
             return  7442;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             // Returns the same static array for every instance, so writing into it would alter it
             // for all of them.
             return __META__;
        }

    } //end class

    /// <summary>
    /// Extends NotifyOpenShop's two fields with reason_type and a sequence_id list.
    /// </summary>
    public class NotifyOpenRanodmShop : PKit.Message
    {
        public const ushort __MSGID__ = 7443;

        public const uint __VHASH__ = 2886524108;

        public ulong npc_aoi_id;

        public ushort reason_type; // ReasonType

        public ushort shop_id;

        /// <summary>
        /// Null on a fresh instance, since the constructor creates no list.
        /// </summary>
        public System.Collections.Generic.List<ushort> sequence_id; // 商品的序列id


        public NotifyOpenRanodmShop()
        {
        }
        /// <summary>
        /// Nine elements: pairs for the three scalars, then 111, 12 and the name for the ushort
        /// list.
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
            (byte)16,"npc_aoi_id" ,(byte)12,"reason_type" ,(byte)12,"shop_id" ,(byte)111,(byte)12,"sequence_id" 
        };

        public override ushort messageID()
        {
             return  7443;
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
    /// Pairs a shop_id with a list of RandomShopBinData records.
    /// </summary>
    public class ReplyOpenRanodmShop : PKit.Message
    {
        public const ushort __MSGID__ = 7444;

        public const uint __VHASH__ = 2092328880;

        public ushort shop_id;

        /// <summary>
        /// Also null until assigned; its elements are composite, which is why the table includes
        /// their Type.
        /// </summary>
        public System.Collections.Generic.List<TELNERIO.Common.ShopDef.RandomShopBinData> data_vec;


        public ReplyOpenRanodmShop()
        {
        }
        /// <summary>
        /// Six elements: a ushort pair, then the four-element list entry ending in
        /// typeof(RandomShopBinData).
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
            (byte)12,"shop_id" ,(byte)111,(byte)102,"data_vec", typeof(TELNERIO.Common.ShopDef.RandomShopBinData)
        };

        public override ushort messageID()
        {
             return  7444;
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

    public class ReplyOpShopResult : PKit.Message
    {
        public const ushort __MSGID__ = 7445;

        public const uint __VHASH__ = 857927852;

        public ushort op_type; // ShopDef::OP_VERIFY_BUY、OP_VERIFY_BUY_RANDOM、OP_BUY、OP_BUY_RANDOM、OP_SELL、OP_SHOP_REPURCHASE

        public ushort index; // OP_VERIFY_BUY：表示当前shop_id下的index； OP_VERIFY_BUY_RANDOM、OP_BUY_RANDOM、OP_SELL、OP_SHOP_REPURCHASE：表示包裹索引

        public ushort result_type;


        public ReplyOpShopResult()
        {
        }
        /// <summary>
        /// Three ushort pairs in declaration order, with op_type first.
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
            (byte)12,"op_type" ,(byte)12,"index" ,(byte)12,"result_type" 
        };

        public override ushort messageID()
        {
             return  7445;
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
    /// Carries nothing but a result code, unlike ReplyOpShopResult, which also names the operation
    /// and index.
    /// </summary>
    public class ReplyShopBuyResult : PKit.Message
    {
        public const ushort __MSGID__ = 7446;

        public const uint __VHASH__ = 3091435661;

        public ushort result_type;


        public ReplyShopBuyResult()
        {
        }
        public static readonly object[] __META__ = new object []
        {
            (byte)12,"result_type" 
        };

        public override ushort messageID()
        {
             return  7446;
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
    /// Four ushort fields with result_type first; the table lists them in the same order.
    /// </summary>
    public class ReplyBuyRandomShopResult : PKit.Message
    {
        public const ushort __MSGID__ = 7447;

        public const uint __VHASH__ = 1263425968;

        public ushort result_type;

        public ushort shop_id;

        public ushort count;

        public ushort slot;


        public ReplyBuyRandomShopResult()
        {
        }
        public static readonly object[] __META__ = new object []
        {
            (byte)12,"result_type" ,(byte)12,"shop_id" ,(byte)12,"count" ,(byte)12,"slot" 
        };

        public override ushort messageID()
        {
             return  7447;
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
    /// Carries a single ItemInstData record, encoded as a three-element composite entry.
    /// </summary>
    public class NotifyAddRepurchaseItem : PKit.Message
    {
        public const ushort __MSGID__ = 7448;

        public const uint __VHASH__ = 522285995;

        /// <summary>
        /// Left at its type's default by the constructor.
        /// </summary>
        public TELNERIO.Common.ItemDataDef.ItemInstData item;


        public NotifyAddRepurchaseItem()
        {
        }
        public static readonly object[] __META__ = new object []
        {
            (byte)102,"item", typeof(TELNERIO.Common.ItemDataDef.ItemInstData)
        };

        public override ushort messageID()
        {
             return  7448;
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
    /// A single ushort index is the only payload.
    /// </summary>
    public class NotifyDelRepurchaseList : PKit.Message
    {
        public const ushort __MSGID__ = 7449;

        public const uint __VHASH__ = 3758187503;

        public ushort index;


        public NotifyDelRepurchaseList()
        {
        }
        public static readonly object[] __META__ = new object []
        {
            (byte)12,"index" 
        };

        public override ushort messageID()
        {
             return  7449;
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
    /// Field-less, so the table is empty and only ID 7450 matters.
    /// </summary>
    public class NotifyCloseShop : PKit.Message
    {
        public const ushort __MSGID__ = 7450;

        public const uint __VHASH__ = 967503293;


        public NotifyCloseShop()
        {
        }
        public static readonly object[] __META__ = new object []
        {
        };

        public override ushort messageID()
        {
             return  7450;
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
    /// Carries one ushort result code and nothing else.
    /// </summary>
    public class ReplyOpenCarryShop : PKit.Message
    {
        public const ushort __MSGID__ = 7451;

        public const uint __VHASH__ = 2173352897;

        public ushort result_code;


        public ReplyOpenCarryShop()
        {
        }
        public static readonly object[] __META__ = new object []
        {
            (byte)12,"result_code" 
        };

        public override ushort messageID()
        {
             return  7451;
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
    /// 7452 closes the range, with the same __VHASH__ as every AutoTransferEnd.
    /// </summary>
    public class AutoTransferEnd : PKit.Message
    {
        public const ushort __MSGID__ = 7452;

        public const uint __VHASH__ = 2296468483;


        public AutoTransferEnd()
        {
        }
        public static readonly object[] __META__ = new object []
        {
        };

        public override ushort messageID()
        {
             return  7452;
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
