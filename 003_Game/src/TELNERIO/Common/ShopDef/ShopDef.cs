using PKit;

namespace TELNERIO.Common.ShopDef
{

/// <summary>
/// Shop-wide limits; the class is named "_" so the constants read as ShopDef._.NAME.
/// </summary>
public class _
{
		public const ushort RANDOMSHOP_LIST_MAX = 15;
		public const ushort SHOP_ITEM_COUNT_MAX = 100;
		/// <summary>
		/// A sell quotient of 1.0 leaves the sell price as it is; any change here applies to every
		/// sale.
		/// </summary>
		public const float SELL_QUO = 1.0f;
		public const ushort REPURCHASE_LIST_MAX = 10;
		/// <summary>
		/// A random shop's lifetime; at 300 seconds that is 5 minutes, if the unit is seconds.
		/// </summary>
		public const ushort RANDOMSHOP_LAST_TIME = 300;
};

public class RandomShopType
{
		public const int INVALID = 0;
		public const int BLACK_MARKET_RANDOM_SHOP = 1;
		/// <summary>
		/// MAX_COUNT is one past the last valid type, so valid values lie in 1 to MAX_COUNT - 1,
		/// and 0 is INVALID.
		/// </summary>
		public const int MAX_COUNT = 2;
};

public class OpType
{
		public const int INVALID = 0;
		public const int BUY = 1;
		public const int SELL = 2;
		public const int REPURCHASE = 3;
		/// <summary>
		/// MAX is a sentinel one past REPURCHASE, usable as an array size or upper bound, and not a
		/// real operation.
		/// </summary>
		public const int MAX = 4;
};

public class CliqueType
{
		public const int INVALID = 0;
		/// <summary>
		/// No clique types are defined besides INVALID, so a range check on MAX accepts none.
		/// </summary>
		public const int MAX = 1;
};

public class ConsumeType
{
		public const int INVALID = 0;
		public const int MONEY = 1; // money 铜币
		public const int SMONEY = 2; // smoney 知了币
		public const int FAME = 3; // 氏族声望
		public const int ITEM = 4; // item 道具
		public const int GROUPCONTRIBUTION = 5; // groupcontribution 战盟贡献
		public const int ACTIVE_DEGREE = 6; // 活跃度
		public const int ARENA_POINT = 7; // 竞技场点数
		public const int SONG_JIN_CONSUMABLE_SCORE = 8;
		public const int FACTION_CREDIT_VALUE = 9; // 师门贡献
		public const int LADDER_CREDIT = 10; // 天梯积分
		public const int BIND_SMONEY = 11;
		public const int JOB_CONTRIBUTION = 12; // 职业贡献
		/// <summary>
		/// MAX is 13, one past JOB_CONTRIBUTION; new kinds of payment go before it and MAX moves up
		/// with them.
		/// </summary>
		public const int MAX = 13;
};

/// <summary>
/// One row per item offered in a shop; a shop is the set of rows sharing ShopID, with up to two
/// payments each given as type, id and amount.
/// </summary>
public class ShopTemplate : Struct
{

    public new const uint __VHASH__ = 1817841724u;

    public ushort ShopID;
    public ushort ItemTemplateID;
    public ushort ItemStackCount;
    public ushort ReqWorldTech;
    public ushort ReqCliqueID;
    public ushort ReqCreditLevel;
    public ushort ReqArenaCredit;
    public ushort ConsumeType1;
    /// <summary>
    /// ConsumeID holds the item id when ConsumeType1 is ITEM.
    /// </summary>
    public uint ConsumeID1;
    public int ConsumeValue1;
    public ushort ConsumeType2;
    public uint ConsumeID2;
    public int ConsumeValue2;
    /// <summary>
    /// Slot is a ushort, wide enough for SHOP_ITEM_COUNT_MAX (100) entries per shop.
    /// </summary>
    public ushort Slot;
    public string ShopName;
    public ushort BindType;
    public ushort CityID;
    public ushort MainConsumeType;

    public ShopTemplate() {}

    public static readonly object[] __META__ = new object[] {
        (byte)12, "ShopID",
        (byte)12, "ItemTemplateID",
        (byte)12, "ItemStackCount",
        (byte)12, "ReqWorldTech",
        (byte)12, "ReqCliqueID",
        (byte)12, "ReqCreditLevel",
        (byte)12, "ReqArenaCredit",
        (byte)12, "ConsumeType1",
        (byte)14, "ConsumeID1",
        (byte)13, "ConsumeValue1",
        (byte)12, "ConsumeType2",
        (byte)14, "ConsumeID2",
        (byte)13, "ConsumeValue2",
        (byte)12, "Slot",
        (byte)31, "ShopName",
        (byte)12, "BindType",
        (byte)12, "CityID",
        (byte)12, "MainConsumeType",
    };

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
/// Pool entry for random shops: rows sharing a GroupID form one draw group, and Rate is the weight
/// given to each entry.
/// </summary>
public class RandomShopTemplate : Struct
{

    public new const uint __VHASH__ = 860296802u;

    public ushort SequenceID;
    public ushort ShopID;
    public ushort GroupID;
    public ushort ItemTemplateID;
    /// <summary>
    /// A uint, unlike ShopTemplate.ItemStackCount, which is a ushort; the metadata code (14) must
    /// stay in step with it.
    /// </summary>
    public uint ItemStackCount;
    public ushort ItemStockCount;
    public ushort ConsumeType1;
    public uint ConsumeID1;
    public int ConsumeValue1;
    public ushort ConsumeType2;
    public uint ConsumeID2;
    public int ConsumeValue2;
    public ushort BindType;
    public ushort Rate;

    public RandomShopTemplate() {}

    public static readonly object[] __META__ = new object[] {
        (byte)12, "SequenceID",
        (byte)12, "ShopID",
        (byte)12, "GroupID",
        (byte)12, "ItemTemplateID",
        (byte)14, "ItemStackCount",
        (byte)12, "ItemStockCount",
        (byte)12, "ConsumeType1",
        (byte)14, "ConsumeID1",
        (byte)13, "ConsumeValue1",
        (byte)12, "ConsumeType2",
        (byte)14, "ConsumeID2",
        (byte)13, "ConsumeValue2",
        (byte)12, "BindType",
        (byte)12, "Rate",
    };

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
/// Per-shop and per-group draw settings; the number of entries drawn from a group lies between
/// GroupCountMin and GroupCountMax.
/// </summary>
public class RandomShopControl : Struct
{

    public new const uint __VHASH__ = 1353213506u;

    public ushort ShopID;
    public ushort OpenReqMoneyType;
    public int OpenReqMoneyValue;
    public ushort GroupID;
    public ushort GroupRateLevel;
    public ushort GroupRate;
    public ushort GroupCountMin;
    public ushort GroupCountMax;
    public ushort CityID;
    public string ShopName;

    public RandomShopControl() {}

    public static readonly object[] __META__ = new object[] {
        (byte)12, "ShopID",
        (byte)12, "OpenReqMoneyType",
        (byte)13, "OpenReqMoneyValue",
        (byte)12, "GroupID",
        (byte)12, "GroupRateLevel",
        (byte)12, "GroupRate",
        (byte)12, "GroupCountMin",
        (byte)12, "GroupCountMax",
        (byte)12, "CityID",
        (byte)31, "ShopName",
    };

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
/// Picks a random shop configuration from a level range, MinLevel to MaxLevel.
/// </summary>
public class RandomShopConfig : Struct
{

    public new const uint __VHASH__ = 3760097779u;

    public ushort ShopID;
    public ushort MinLevel;
    public ushort MaxLevel;
    public ushort ID;
    public ushort SpecialID;

    public RandomShopConfig() {}

    public static readonly object[] __META__ = new object[] {
        (byte)12, "ShopID",
        (byte)12, "MinLevel",
        (byte)12, "MaxLevel",
        (byte)12, "ID",
        (byte)12, "SpecialID",
    };

    public override uint versionHash()
    {
        return __VHASH__;
    }

    public override object[] metaData()
    {
        return __META__;
    }
}

public class RandomShopBinData : Struct
{

    public new const uint __VHASH__ = 3434138766u;

    public ushort template_id;
    /// <summary>
    /// Signed, so stock that is used up can be told apart.
    /// </summary>
    public int left_count;

    public RandomShopBinData() {}

    public static readonly object[] __META__ = new object[] {
        (byte)12, "template_id",
        (byte)13, "left_count",
    };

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
/// A list field takes four metadata entries: codes 111 and 102, the name, then the element type
/// used to build each RandomShopBinData.
/// </summary>
public class RandomShopData : Struct
{

    public new const uint __VHASH__ = 3843660898u;

    public ushort shop_id;
    public System.Collections.Generic.List<RandomShopBinData> bin_data;

    public RandomShopData() {}

    /// <summary>
    /// A null bin_data may mean an empty shop, depending on how Struct serializes lists.
    /// </summary>
    public static readonly object[] __META__ = new object[] {
        (byte)12, "shop_id",
        (byte)111, (byte)102, "bin_data", typeof(RandomShopBinData),
    };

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
