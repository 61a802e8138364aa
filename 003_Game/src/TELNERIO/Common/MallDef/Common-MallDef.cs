/*
 * Declares the mall's shared constants, result codes and PKit Struct records for catalogs, pages,
 * item offers, price queries and per-item purchase limits. The catalog is a version string plus a
 * flat class list. A page holds the items of one first and second class pair together with its own
 * version string. Price request and reply records pair an item id and count with a price. Limits
 * come as a rule record, a per-item counter record, and that counter tagged with a role id. As
 * with every Struct here, versionHash() and metaData() return a fixed hash and a static field list
 * kept in declaration order.
 */
using System;
using System.Collections.Generic;
using PKit;

namespace TELNERIO.Common.MallDef {
    public class _ {
        /// <summary>
        /// Both ids are 65535, the largest UInt16 value, which places them at the top of the range
        /// of MallPageData.first_class_id and second_class_id.
        /// </summary>
        public const UInt16 MALL_HOT_SALE_FIRST_CLASS_ID = 65535;
        public const UInt16 MALL_HOT_SALE_SECOND_CLASS_ID = 65535;
    }
    /// <summary>
    /// Unlike MailOptResultCode, 0 here is INVALID and SUCCESS is 1. ALL is 15, one past the last
    /// failure code, so it can serve as a bound when iterating over the codes.
    /// </summary>
    public class MallOptResultCode {
        public const int INVALID = 0;
        public const int SUCCESS = 1;
        public const int FAIL_INVALID_CATALOG_VER = 2;
        public const int FAIL_INVALID_PAGE_VER = 3;
        public const int FAIL_SMONEY_NOT_ENOUGH = 4;
        public const int FAIL_MONEY_NOT_ENOUGH = 5;
        public const int FAIL_FULL_BAG = 6;
        public const int FAIL_ITEM_OVER_FLOW = 7;
        public const int FAIL_THE_LATEST_DATA = 8;
        public const int FAIL_SERVER_INTER = 9;
        public const int FAIL_INVALID_DISCOUNT_CARD = 10;
        public const int FAIL_ITEM_TOKEN_NOT_ENOUGH = 11;
        public const int FAIL_DAILY_LIMIT_BUY = 12;
        public const int FAIL_PERIOD_LIMIT_BUY = 13;
        public const int FAIL_LIMIT_BUYING = 14;
        public const int ALL = 15;
    }

    // metadata
    public class MallClassData : Struct {
        public const UInt32 __VHASH__ = 3477156657;

        /// <summary>
        /// Each class carries its own id and a parent id of the same UInt16 width, so a flat
        /// class_list can describe a hierarchy.
        /// </summary>
        public UInt16 parent_class_id;
        public UInt16 class_id;

        public string class_name;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)12, "parent_class_id",
        (byte)12, "class_id",
        (byte)31, "class_name" };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }

    // metadata
    public class MallCatalogData : Struct {
        public const UInt32 __VHASH__ = 2611751794;

        /// <summary>
        /// The catalog travels as one version string plus a class list; the list stays null until
        /// assigned.
        /// </summary>
        public string catalog_ver_str;
        public List<MallClassData> class_list;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)31, "catalog_ver_str",
        (byte)111, (byte)102, "class_list", typeof(MallClassData) };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }

    // metadata
    public class MallItemData : Struct {
        public const UInt32 __VHASH__ = 2831060073;

        public UInt32 item_template_id;

        public UInt16 stack_count;

        /// <summary>
        /// ori_price is an Int32 and discount_percent is a signed Int16; no final price is computed
        /// in this record.
        /// </summary>
        public Int32 ori_price;

        public Int16 discount_percent;
        /// <summary>
        /// consume_type is a bare UInt16 with no matching constants in this file.
        /// </summary>
        public UInt16 consume_type;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)14, "item_template_id",
        (byte)12, "stack_count",
        (byte)13, "ori_price",
        (byte)11, "discount_percent",
        (byte)12, "consume_type" };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }

    // metadata
    public class MallPageData : Struct {
        public const UInt32 __VHASH__ = 3876639691;

        /// <summary>
        /// A page is addressed by a first and a second class id. The hot sale ids in _ are 65535
        /// for both, which fits these UInt16 fields.
        /// </summary>
        public UInt16 first_class_id;
        public UInt16 second_class_id;

        public string page_ver_str;
        public List<MallItemData> item_list;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)12, "first_class_id",
        (byte)12, "second_class_id",
        (byte)31, "page_ver_str",
        (byte)111, (byte)102, "item_list", typeof(MallItemData) };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }

    // metadata
    public class MallRequestPriceData : Struct {
        public const UInt32 __VHASH__ = 4126239108;

        /// <summary>
        /// Request and reply carry the same item id and count; the request's price field appears in
        /// the reply as total_price.
        /// </summary>
        public UInt16 item_template_id;

        public Int32 count;
        public Int32 price;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)12, "item_template_id",
        (byte)13, "count",
        (byte)13, "price" };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }

    // metadata
    public class MallReplyPriceData : Struct {
        public const UInt32 __VHASH__ = 3987413253;

        public UInt16 item_template_id;

        public Int32 count;
        public Int32 total_price;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)12, "item_template_id",
        (byte)13, "count",
        (byte)13, "total_price" };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }

    // metadata
    public class MallBuyLimitItem : Struct {
        public const UInt32 __VHASH__ = 4199622035;

        public UInt16 item_template_id;
        /// <summary>
        /// begin_time and end_time bound the limit period as UInt32 values. The daily and period
        /// caps are separate UInt16 counts, mirrored field by field by the counters in
        /// MallLimitItemBuyCount.
        /// </summary>
        public UInt32 begin_time;
        public UInt32 end_time;
        public UInt16 daily_personal_buy_max;
        public UInt16 period_personal_buy_max;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)12, "item_template_id",
        (byte)14, "begin_time",
        (byte)14, "end_time",
        (byte)12, "daily_personal_buy_max",
        (byte)12, "period_personal_buy_max" };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }

    // metadata
    public class MallLimitItemBuyCount : Struct {
        public const UInt32 __VHASH__ = 603301177;

        public UInt16 item_template_id;
        /// <summary>
        /// Per-item purchase counts that line up with the caps in MallBuyLimitItem. As UInt16
        /// values they top out at 65535 and wrap to 0 if incremented past that.
        /// </summary>
        public UInt16 daily_personal_buy_count;
        public UInt16 period_personal_buy_count;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)12, "item_template_id",
        (byte)12, "daily_personal_buy_count",
        (byte)12, "period_personal_buy_count" };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }

    // metadata
    public class MallLimitItemBuyCount4SL : Struct {
        public const UInt32 __VHASH__ = 1311923634;

        /// <summary>
        /// Wraps a counter with the role it belongs to, since MallLimitItemBuyCount itself carries
        /// no role id.
        /// </summary>
        public UInt64 role_id;
        public MallLimitItemBuyCount data;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)16, "role_id",
        (byte)102, "data", typeof(MallLimitItemBuyCount) };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }

    // metadata
    public class AutoBuyMallGoodsData : Struct {
        public const UInt32 __VHASH__ = 952712495;

        public UInt16 item_template_id;

        public UInt16 count;
        /// <summary>
        /// count is a UInt16, so one request covers at most 65535 units.
        /// </summary>
        public bool is_limit_buy_goods;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)12, "item_template_id",
        (byte)12, "count",
        (byte)1, "is_limit_buy_goods" };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }
}
