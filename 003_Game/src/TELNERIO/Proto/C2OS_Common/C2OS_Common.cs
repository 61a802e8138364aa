/*
 * Defines client request messages for the PKit message layer, plus one Struct-derived element
 * type, RequestWorldActivity. Each class pairs two constants, a message ID and a version hash,
 * with public fields and a static metadata table that names those fields. A sender fills the
 * public fields on a new instance, and the overrides return the constants and the table unchanged,
 * so every instance of a class reports the same values. Message IDs here run from 30002 to 30021
 * with no gaps. Several classes have no fields, so their tables are empty arrays.
 */
using System;
using System.Collections.Generic;
using PKit;
using TELNERIO.Common.MallDef;
using TELNERIO.Common.MediumGuildDef;



namespace TELNERIO.Proto.C2OS_Common {
/// <summary>
/// Carries a ushort request type and a receiver name string. Every request class below has the same
/// layout: constants, public fields, an empty constructor, a static table and three overrides
/// returning the statics.
/// </summary>
public class RequestSubmitRequestByName : Message {
  /// <summary>
  /// messageID() returns this value. The other Message classes in this namespace take each
  /// following number up to 30021, so a new request needs an ID outside that run.
  /// </summary>
  public const ushort __MSGID__ = 30002;
  /// <summary>
  /// versionHash() returns this constant as-is. Each class in this file has its own value, and none
  /// of them repeats within the file.
  /// </summary>
  public const uint __VHASH__ = 3278681627;





  public ushort request_type;
  public System.String receiver_name;



  #region PKit必要实现

  /// <summary>
  /// The empty constructor leaves every field at its default. Numbers start at zero, bools at
  /// false, and receiver_name at null until it is assigned.
  /// </summary>
  public RequestSubmitRequestByName() {}
  /// <summary>
  /// The table is static, so all instances share one array. It holds a type byte followed by a
  /// field name for each field, giving two slots per field and four slots here.
  /// </summary>
  public static readonly object[] __META__ = new object[] {
    (byte)0xC,"request_type",
(byte)0x1F,"receiver_name",
};
  /// <summary>
  /// These overrides read only static members, so no per-instance state affects the ID, hash or
  /// table that PKit is handed.
  /// </summary>
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

/// <summary>
/// Four scalar fields give an eight-slot table. Both ushort fields carry the same type byte, so
/// that byte follows the declared C# type rather than the field's position.
/// </summary>
public class RequestAnswerRequest : Message {
  public const ushort __MSGID__ = 30003;
  public const uint __VHASH__ = 641152920;





  public ushort request_type;
  public ushort request_sub_type;
  public ulong sender_id;
  public bool is_agree;



  #region PKit必要实现

  public RequestAnswerRequest() {}
  /// <summary>
  /// The table order is request_type, request_sub_type, sender_id, is_agree, which is exactly the
  /// declaration order of the fields above.
  /// </summary>
  public static readonly object[] __META__ = new object[] {
    (byte)0xC,"request_type",
(byte)0xC,"request_sub_type",
(byte)0x10,"sender_id",
(byte)0x1,"is_agree",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

/// <summary>
/// The ulong guild_id is declared before the ushort city_id, and the table keeps that order instead
/// of grouping entries by type.
/// </summary>
public class RequestGuildOccupancyRateInCity : Message {
  public const ushort __MSGID__ = 30004;
  public const uint __VHASH__ = 1293839344;





  public ulong guild_id;
  public ushort city_id;



  #region PKit必要实现

  public RequestGuildOccupancyRateInCity() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x10,"guild_id",
(byte)0xC,"city_id",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

/// <summary>
/// Sends a single version string. RequestMallPageData and RequestBuyMallItem begin with the same
/// catalog_ver_str field, using the same type byte.
/// </summary>
public class RequestMallCatalog : Message {
  public const ushort __MSGID__ = 30005;
  public const uint __VHASH__ = 1130452941;





  public System.String catalog_ver_str;



  #region PKit必要实现

  public RequestMallCatalog() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x1F,"catalog_ver_str",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

/// <summary>
/// Adds a page version string and two ushort class IDs after catalog_ver_str. Its four fields and
/// their table entries are repeated unchanged at the start of RequestBuyMallItem.
/// </summary>
public class RequestMallPageData : Message {
  public const ushort __MSGID__ = 30006;
  public const uint __VHASH__ = 3447863471;





  public System.String catalog_ver_str;
  public System.String page_ver_str;
  public ushort first_class_id;
  public ushort second_class_id;



  #region PKit必要实现

  public RequestMallPageData() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x1F,"catalog_ver_str",
(byte)0x1F,"page_ver_str",
(byte)0xC,"first_class_id",
(byte)0xC,"second_class_id",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

/// <summary>
/// Its first four fields match RequestMallPageData field for field. It then adds item_idx,
/// discount_card_bag_slot_id and count, for seven name pairs and fourteen table slots.
/// </summary>
public class RequestBuyMallItem : Message {
  public const ushort __MSGID__ = 30007;
  public const uint __VHASH__ = 3781420296;





  public System.String catalog_ver_str;
  public System.String page_ver_str;
  public ushort first_class_id;
  public ushort second_class_id;
  public ushort item_idx;
  public ushort discount_card_bag_slot_id;
  /// <summary>
  /// count is a ushort, so it can hold 0 to 65535 and nothing larger.
  /// </summary>
  public ushort count;



  #region PKit必要实现

  public RequestBuyMallItem() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x1F,"catalog_ver_str",
(byte)0x1F,"page_ver_str",
(byte)0xC,"first_class_id",
(byte)0xC,"second_class_id",
(byte)0xC,"item_idx",
(byte)0xC,"discount_card_bag_slot_id",
(byte)0xC,"count",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

/// <summary>
/// target_name uses the C# keyword string while the other two fields use System.String. Both spell
/// the same type, and all three get the same table byte.
/// </summary>
public class RequestRoleList : Message {
  public const ushort __MSGID__ = 30008;
  public const uint __VHASH__ = 3976303133;





  public string target_name;
  public System.String target_platform_flag;
  public System.String target_portal_flag;



  #region PKit必要实现

  public RequestRoleList() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x1F,"target_name",
(byte)0x1F,"target_platform_flag",
(byte)0x1F,"target_portal_flag",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

/// <summary>
/// Pairs a ushort reason with a ulong target_role_id, in that order both in the class and in its
/// table.
/// </summary>
public class RequestRoleInfo : Message {
  public const ushort __MSGID__ = 30009;
  public const uint __VHASH__ = 2299086326;





  public ushort reason;
  public ulong target_role_id;



  #region PKit必要实现

  public RequestRoleInfo() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0xC,"reason",
(byte)0x10,"target_role_id",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

/// <summary>
/// faction is a signed short, the only short in this file. Its table byte differs from the byte
/// given to ushort fields.
/// </summary>
public class RequestJoinFaction : Message {
  public const ushort __MSGID__ = 30010;
  public const uint __VHASH__ = 538858270;





  public short faction;



  #region PKit必要实现

  public RequestJoinFaction() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0xB,"faction",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

/// <summary>
/// Derives from Struct rather than Message. It therefore has a version hash and a table but no
/// message ID and no messageID() override. In this file it is used only as the element type of the
/// list in RequestWorldActivityTime.
/// </summary>
public class RequestWorldActivity : Struct {
  public const uint __VHASH__ = 2422060779;






  public ushort effect_type;
  public ushort effect_sub_type;



  #region PKit必要实现

  public RequestWorldActivity() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0xC,"effect_type",
(byte)0xC,"effect_sub_type",
};
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

public class RequestWorldActivityTime : Message {
  public const ushort __MSGID__ = 30011;
  public const uint __VHASH__ = 4092981454;





  /// <summary>
  /// The constructor leaves this list null until it is assigned, and an empty list is also a
  /// possible value.
  /// </summary>
  public List<RequestWorldActivity> world_activity_type_list;



  #region PKit必要实现

  public RequestWorldActivityTime() {}
  /// <summary>
  /// A list field uses two leading bytes, then its name, then a typeof naming the element class.
  /// This one field therefore fills four slots instead of two.
  /// </summary>
  public static readonly object[] __META__ = new object[] {
    (byte)0x6F,(byte)0x66,"world_activity_type_list",typeof(RequestWorldActivity),
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

public class RequestDynamicGiftDetail : Message {
  public const ushort __MSGID__ = 30012;
  public const uint __VHASH__ = 3154645917;





  public uint gift_id;



  #region PKit必要实现

  public RequestDynamicGiftDetail() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0xE,"gift_id",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

/// <summary>
/// Shares its exact field layout and table with RequestMallAutoBuy. Only the message ID and version
/// hash tell the two apart.
/// </summary>
public class RequestMallTotalPrice : Message {
  public const ushort __MSGID__ = 30013;
  public const uint __VHASH__ = 2758285374;





  public ushort client_flag_1;
  public ulong client_flag_2;
  /// <summary>
  /// A list of MallRequestPriceData from TELNERIO.Common.MallDef. It is null after construction,
  /// and its table entry ends with that type's typeof.
  /// </summary>
  public List<MallRequestPriceData> datum;



  #region PKit必要实现

  public RequestMallTotalPrice() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0xC,"client_flag_1",
(byte)0x10,"client_flag_2",
(byte)0x6F,(byte)0x66,"datum",typeof(MallRequestPriceData),
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

/// <summary>
/// Same three fields and table shape as RequestMallTotalPrice: a ushort, a ulong, and a list of
/// MallRequestPriceData.
/// </summary>
public class RequestMallAutoBuy : Message {
  public const ushort __MSGID__ = 30014;
  public const uint __VHASH__ = 3762287841;





  public ushort client_flag_1;
  public ulong client_flag_2;
  public List<MallRequestPriceData> datum;



  #region PKit必要实现

  public RequestMallAutoBuy() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0xC,"client_flag_1",
(byte)0x10,"client_flag_2",
(byte)0x6F,(byte)0x66,"datum",typeof(MallRequestPriceData),
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

/// <summary>
/// Has no fields, so its table is an empty array and an instance carries only its ID and version
/// hash. RequestMallLimitBuyCount, RequestDrawChestRecordList and RequestEnrollLightMountain follow
/// the same pattern.
/// </summary>
public class RequestMallLimitBuy : Message {
  public const ushort __MSGID__ = 30015;
  public const uint __VHASH__ = 3985433668;






  #region PKit必要实现

  public RequestMallLimitBuy() {}
  public static readonly object[] __META__ = new object[] {

};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

public class RequestMallLimitBuyCount : Message {
  public const ushort __MSGID__ = 30016;
  public const uint __VHASH__ = 3012111557;






  #region PKit必要实现

  public RequestMallLimitBuyCount() {}
  public static readonly object[] __META__ = new object[] {

};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

/// <summary>
/// bind_smoney is a signed int while count is an unsigned uint, and each has its own table byte.
/// The field type lets bind_smoney hold a negative value, but count cannot.
/// </summary>
public class RequestGiveRedPacket : Message {
  public const ushort __MSGID__ = 30017;
  public const uint __VHASH__ = 3778262493;





  public int bind_smoney;
  public uint count;



  #region PKit必要实现

  public RequestGiveRedPacket() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0xD,"bind_smoney",
(byte)0xE,"count",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

/// <summary>
/// ser_id is a uint, the same type and table byte as count in RequestGiveRedPacket.
/// </summary>
public class RequestTakeRedPacket : Message {
  public const ushort __MSGID__ = 30018;
  public const uint __VHASH__ = 3742004702;





  public uint ser_id;



  #region PKit必要实现

  public RequestTakeRedPacket() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0xE,"ser_id",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

public class RequestDrawChestRecordList : Message {
  public const ushort __MSGID__ = 30019;
  public const uint __VHASH__ = 3313265264;






  #region PKit必要实现

  public RequestDrawChestRecordList() {}
  public static readonly object[] __META__ = new object[] {

};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

public class RequestEnrollLightMountain : Message {
  public const ushort __MSGID__ = 30020;
  public const uint __VHASH__ = 3639256745;






  #region PKit必要实现

  public RequestEnrollLightMountain() {}
  public static readonly object[] __META__ = new object[] {

};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

/// <summary>
/// Has the same name and version hash as AutoTransferEnd in the C2OS_Friend and C2OS_MAIL
/// namespaces. The namespace keeps the three apart in C#, and the message ID, 30021 here, is the
/// one value that differs.
/// </summary>
public class AutoTransferEnd : Message {
  public const ushort __MSGID__ = 30021;
  public const uint __VHASH__ = 2296468483;






  #region PKit必要实现

  public AutoTransferEnd() {}
  public static readonly object[] __META__ = new object[] {

};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

} // TELNERIO.Proto.C2OS_Common
