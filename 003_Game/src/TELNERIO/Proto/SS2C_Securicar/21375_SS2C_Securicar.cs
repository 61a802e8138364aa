/*
 * Declares the server-to-client securicar messages, IDs 21375 to 21386 without gaps, each using
 * the literal messageID, versionHash and static __META__ pattern. Payloads take a few shapes. The
 * start, give-up, finish, expire and end messages have no fields, and the init and start replies
 * carry a single SecuricarInstData snapshot. The rob, gain and level notices pair an aoi id with a
 * count, gain or level, and NotifySecuricarOptErr pairs an operation type with an error code.
 */
namespace TELNERIO.Proto.SS2C_Securicar
{
    /// <summary>
    /// 21375 is the lowest ID here; these are the largest IDs in this document and still fit within
    /// ushort's maximum of 65535.
    /// </summary>
    public class AutoTransferStart : PKit.Message
    {
        public const ushort __MSGID__ = 21375;

        public const uint __VHASH__ = 2589779283;


        public AutoTransferStart()
        {
        }
        public static readonly object[] __META__ = new object []
        {
        };

        public override ushort messageID()
        {
             // Returns 21375 as a literal, so it has to match __MSGID__ by hand.
             return  21375;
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
    /// 镖车操作错误码通知
    /// </summary>
    public class NotifySecuricarOptErr : PKit.Message
    {
        /// <summary>
        /// One above AutoTransferStart; IDs in this namespace follow declaration order.
        /// </summary>
        public const ushort __MSGID__ = 21376;

        public const uint __VHASH__ = 3696829105;

        public ushort securicar_opt_type; //操作类型 StartSecuricar

        public ushort err_code; //错误码，0请求成功


        /// <summary>
        /// Leaves err_code at 0, which the field comment reads as success, so a failure code has to
        /// be set explicitly.
        /// </summary>
        public NotifySecuricarOptErr()
        {
        }
        public static readonly object[] __META__ = new object []
        {
            (byte)12,"securicar_opt_type" ,(byte)12,"err_code" 
        };

        public override ushort messageID()
        {
             return  21376;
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
    /// 镖车初始化数据
    /// </summary>
    public class NotifySecuricarInitData : PKit.Message
    {
        public const ushort __MSGID__ = 21377;

        public const uint __VHASH__ = 2640228051;

        /// <summary>
        /// Left at its type's default by the constructor until the sender assigns a snapshot.
        /// </summary>
        public TELNERIO.Common.SecuricarDef.SecuricarInstData data; //镖车数据


        public NotifySecuricarInitData()
        {
        }
        /// <summary>
        /// A single composite entry of three elements: code 102, the name and the Type.
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
            (byte)102,"data", typeof(TELNERIO.Common.SecuricarDef.SecuricarInstData)
        };

        public override ushort messageID()
        {
             return  21377;
        }
        public override uint versionHash()
        {
             return __VHASH__;
        }
        public override object[] metaData()
        {
             // Returns the shared static array, not a copy.
             return __META__;
        }

    } //end class

    /// <summary>
    /// 开启镖车响应数据
    /// </summary>
    public class ReplyStartSecuricar : PKit.Message
    {
        public const ushort __MSGID__ = 21378;

        public const uint __VHASH__ = 1834646338;

        /// <summary>
        /// Same type and table layout as NotifySecuricarInitData.data; only the ID (21378 against
        /// 21377) and __VHASH__ tell the two apart.
        /// </summary>
        public TELNERIO.Common.SecuricarDef.SecuricarInstData data; //镖车数据


        public ReplyStartSecuricar()
        {
        }
        public static readonly object[] __META__ = new object []
        {
            (byte)102,"data", typeof(TELNERIO.Common.SecuricarDef.SecuricarInstData)
        };

        public override ushort messageID()
        {
             return  21378;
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
    /// 放弃镖车响应数据
    /// </summary>
    public class ReplyGiveUpSecuricar : PKit.Message
    {
        public const ushort __MSGID__ = 21379;

        public const uint __VHASH__ = 3175874104;


        public ReplyGiveUpSecuricar()
        {
        }
        /// <summary>
        /// Empty table, so a give-up reply carries nothing beyond its ID.
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
        };

        public override ushort messageID()
        {
             return  21379;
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
    /// 结束镖车响应数据
    /// </summary>
    public class ReplyFinishSecuricar : PKit.Message
    {
        public const ushort __MSGID__ = 21380;

        public const uint __VHASH__ = 3052312942;


        public ReplyFinishSecuricar()
        {
        }
        /// <summary>
        /// Likewise empty; the finish reply is identified by ID 21380 alone.
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
        };

        public override ushort messageID()
        {
             return  21380;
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
    /// 镖车到期通知
    /// </summary>
    public class NotifySecuricarExpire : PKit.Message
    {
        public const ushort __MSGID__ = 21381;

        public const uint __VHASH__ = 864962866;


        public NotifySecuricarExpire()
        {
        }
        /// <summary>
        /// No fields, so ID 21381 is the whole message.
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
        };

        public override ushort messageID()
        {
             return  21381;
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
    /// 镖车被劫通知
    /// </summary>
    public class NotifySecuricarRobbed : PKit.Message
    {
        public const ushort __MSGID__ = 21382;

        public const uint __VHASH__ = 2923168553;

        /// <summary>
        /// Unsigned 64-bit, so its table entry uses code 16.
        /// </summary>
        public ulong robber_aoi_id;

        public ushort robbed_count;


        public NotifySecuricarRobbed()
        {
        }
        /// <summary>
        /// Four elements: code 16 with robber_aoi_id, then code 12 with robbed_count.
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
            (byte)16,"robber_aoi_id" ,(byte)12,"robbed_count" 
        };

        public override ushort messageID()
        {
             return  21382;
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
    /// 劫镖方获得收入通知
    /// </summary>
    public class NotifySecuricarRobGain : PKit.Message
    {
        public const ushort __MSGID__ = 21383;

        public const uint __VHASH__ = 3620693331;

        public ulong aoi_id;

        /// <summary>
        /// The only int in this document. Being signed, it can hold negative values, and its table
        /// entry uses code 13 rather than the 12 of ushort fields.
        /// </summary>
        public int robber_gain;


        public NotifySecuricarRobGain()
        {
        }
        /// <summary>
        /// Code 16 for the ulong and code 13 for the int.
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
            (byte)16,"aoi_id" ,(byte)13,"robber_gain" 
        };

        public override ushort messageID()
        {
             return  21383;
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
    /// 镖车等级变化通知
    /// </summary>
    public class NotifySecuricarLevelChange : PKit.Message
    {
        public const ushort __MSGID__ = 21384;

        public const uint __VHASH__ = 3471213696;

        /// <summary>
        /// Same ulong type and table code as robber_aoi_id in NotifySecuricarRobbed.
        /// </summary>
        public ulong aoi_id;

        public ushort securicar_level;

        public ushort track_id;


        public NotifySecuricarLevelChange()
        {
        }
        /// <summary>
        /// Three fields give six elements: one code-16 pair, then two code-12 pairs.
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
            (byte)16,"aoi_id" ,(byte)12,"securicar_level" ,(byte)12,"track_id" 
        };

        public override ushort messageID()
        {
             return  21384;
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
    /// Same field types and table shape as NotifySecuricarRobbed, but the id field is named aoi_id
    /// rather than robber_aoi_id, and the ID is 21385 against 21382.
    /// </summary>
    public class NotifySecuricarRobbedCountChange : PKit.Message
    {
        public const ushort __MSGID__ = 21385;

        public const uint __VHASH__ = 3633103825;

        public ulong aoi_id;

        public ushort robbed_count;


        public NotifySecuricarRobbedCountChange()
        {
        }
        public static readonly object[] __META__ = new object []
        {
            (byte)16,"aoi_id" ,(byte)12,"robbed_count" 
        };

        public override ushort messageID()
        {
             // Literal 21385, kept equal to __MSGID__ by hand.
             return  21385;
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
    /// Last ID of this namespace, 21386; its __VHASH__ matches the other AutoTransferEnd classes.
    /// </summary>
    public class AutoTransferEnd : PKit.Message
    {
        public const ushort __MSGID__ = 21386;

        public const uint __VHASH__ = 2296468483;


        public AutoTransferEnd()
        {
        }
        /// <summary>
        /// Empty table, as for AutoTransferStart.
        /// </summary>
        public static readonly object[] __META__ = new object []
        {
        };

        public override ushort messageID()
        {
             return  21386;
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
