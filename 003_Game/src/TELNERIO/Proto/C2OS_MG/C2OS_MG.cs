/*
 * Declares client requests for the medium guild feature, each a PKit Message with a fixed ID from
 * 19500 to 19523, a version hash, and a static table naming its fields in declaration order. Nine
 * of the twenty-four classes have no fields and send only their ID and hash. The rest carry role
 * or group IDs, text, ushort selectors, a list of member IDs, or one class-typed record. Each
 * table pairs a type byte with a field name, and list and record fields add extra slots.
 * RequestLevelUpScale is declared partial.
 */
using System.Collections.Generic;
using PKit;
using TELNERIO.Common.MediumGuildDef;



namespace TELNERIO.Proto.C2OS_MG {
/// <summary>
/// Has no fields and takes 19500, the lowest ID here. Its version hash matches the
/// AutoTransferStart classes in C2OS_Friend and C2OS_MAIL.
/// </summary>
public class AutoTransferStart : Message {
  public const ushort __MSGID__ = 19500;
  public const uint __VHASH__ = 2589779283;






  #region PKit必要实现

  public AutoTransferStart() {}
  public static readonly object[] __META__ = new object[] {

};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}


//================================================
// 中军帐----创建
//================================================
public class RequestBuildMG : Message {
  /// <summary>
  /// ID 19501. The three fields below go into the table as name, tenet and faction_level, in
  /// declaration order.
  /// </summary>
  public const ushort __MSGID__ = 19501;
  public const uint __VHASH__ = 1002205235;





  /// <summary>
  /// name and tenet use the C# keyword string. The table tags them with the same byte that
  /// System.String fields get in the other namespaces.
  /// </summary>
  public string name;
  public string tenet;
  /// <summary>
  /// A signed short. RequestChangeFactionLevel declares a field with the same name, type and table
  /// byte.
  /// </summary>
  public short faction_level;



  #region PKit必要实现

  public RequestBuildMG() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x1F,"name",
(byte)0x1F,"tenet",
(byte)0xB,"faction_level",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//================================================
// 中军帐----退出
//================================================
public class RequestQuitMG : Message {
  /// <summary>
  /// Has no fields, so the table is empty and the request is identified only by ID 19502.
  /// </summary>
  public const ushort __MSGID__ = 19502;
  public const uint __VHASH__ = 93373491;






  #region PKit必要实现

  public RequestQuitMG() {}
  public static readonly object[] __META__ = new object[] {

};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//============================================
// 踢人
//============================================
public class RequestKickOffMG : Message {
  public const ushort __MSGID__ = 19503;
  public const uint __VHASH__ = 1748098754;





  /// <summary>
  /// A single ulong role_id. RequestAppointMGLeader has the identical layout and table, so only the
  /// ID and version hash distinguish the two.
  /// </summary>
  public ulong role_id;



  #region PKit必要实现

  public RequestKickOffMG() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x10,"role_id",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//============================================
// 任命
//============================================
public class RequestAppointMGLeader : Message {
  public const ushort __MSGID__ = 19504;
  public const uint __VHASH__ = 1199014390;





  /// <summary>
  /// Same ulong role_id field and table entry as RequestKickOffMG.
  /// </summary>
  public ulong role_id;



  #region PKit必要实现

  public RequestAppointMGLeader() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x10,"role_id",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//============================================
// 军团解散
//============================================
public class RequestMGDismiss : Message {
  /// <summary>
  /// Has no fields. Like RequestQuitMG, it sends only its ID, 19505, and its version hash.
  /// </summary>
  public const ushort __MSGID__ = 19505;
  public const uint __VHASH__ = 1095572493;






  #region PKit必要实现

  public RequestMGDismiss() {}
  public static readonly object[] __META__ = new object[] {

};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//================================================
// 军团列表
//================================================
public class RequestMGList : Message {
  public const ushort __MSGID__ = 19506;
  public const uint __VHASH__ = 280365351;





  /// <summary>
  /// A ushort page_index, so only values from 0 to 65535 can be sent. It is the only paging field
  /// in this namespace.
  /// </summary>
  public ushort page_index;



  #region PKit必要实现

  public RequestMGList() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0xC,"page_index",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//================================================
// 请求列表（获取想加入本军团的申请列表）
//================================================
public class RequestMGJoinApplicationList : Message {
  /// <summary>
  /// Has no fields. RequestMGJoinApplicationListForAnswer is also field-less, with ID 19511, so the
  /// two requests differ only in ID and version hash.
  /// </summary>
  public const ushort __MSGID__ = 19507;
  public const uint __VHASH__ = 2823495797;






  #region PKit必要实现

  public RequestMGJoinApplicationList() {}
  public static readonly object[] __META__ = new object[] {

};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//=====================================================
// 军团详细信息1:1:1   军团信息
//=====================================================
public class RequestMGInfo : Message {
  /// <summary>
  /// Has no fields. It shares the empty table layout with RequestMGMemberListBase, which sends ID
  /// 19509 instead of 19508.
  /// </summary>
  public const ushort __MSGID__ = 19508;
  public const uint __VHASH__ = 1478701374;






  #region PKit必要实现

  public RequestMGInfo() {}
  public static readonly object[] __META__ = new object[] {

};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//=====================================================
// 军团详细信息1:1:2 成员列表  取概要信息
//=====================================================
public class RequestMGMemberListBase : Message {
  /// <summary>
  /// Has no fields. It is the field-less counterpart of RequestMGMemberListDetail, which sends a
  /// list of member IDs.
  /// </summary>
  public const ushort __MSGID__ = 19509;
  public const uint __VHASH__ = 3338360936;






  #region PKit必要实现

  public RequestMGMemberListBase() {}
  public static readonly object[] __META__ = new object[] {

};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//=====================================================
// 军团详细信息1:1:3   成员列表  取详细信息
//=====================================================
public class RequestMGMemberListDetail : Message {
  public const ushort __MSGID__ = 19510;
  public const uint __VHASH__ = 744705297;





  /// <summary>
  /// A list of ulong IDs. The table entry is the two-byte list prefix with the ulong element byte
  /// and no typeof. The field is null after construction, and an empty list is also a possible
  /// value.
  /// </summary>
  public List<ulong> members;



  #region PKit必要实现

  public RequestMGMemberListDetail() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x6F,(byte)0x10,"members",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//================================================
// 请求列表（获取想加入本军团的申请列表）for 回复加入
//================================================
public class RequestMGJoinApplicationListForAnswer : Message {
  /// <summary>
  /// Empty table, same as RequestMGJoinApplicationList. Only the ID 19511 and the version hash
  /// differ.
  /// </summary>
  public const ushort __MSGID__ = 19511;
  public const uint __VHASH__ = 2769265994;






  #region PKit必要实现

  public RequestMGJoinApplicationListForAnswer() {}
  public static readonly object[] __META__ = new object[] {

};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//================================================
// 请求加入
//================================================
public class RequestMGJoin : Message {
  public const ushort __MSGID__ = 19512;
  public const uint __VHASH__ = 3586123992;





  /// <summary>
  /// mg_id is declared before is_cancel, and the table keeps that ulong-then-bool order.
  /// RequestMGFriend repeats this shape with tar_mg_id.
  /// </summary>
  public ulong mg_id;
  public bool is_cancel;



  #region PKit必要实现

  public RequestMGJoin() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x10,"mg_id",
(byte)0x1,"is_cancel",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//================================================
// 回复加入
//================================================
public class RequestMGAnswerJoin : Message {
  public const ushort __MSGID__ = 19513;
  public const uint __VHASH__ = 160209915;





  /// <summary>
  /// applicant_id is followed by the bool is_agree. The same bool name and type byte appear in
  /// RequestAnswerRequest in C2OS_Common.
  /// </summary>
  public ulong applicant_id;
  public bool is_agree;



  #region PKit必要实现

  public RequestMGAnswerJoin() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x10,"applicant_id",
(byte)0x1,"is_agree",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//================================================
// 信条修改
//================================================
public class RequestModTenet : Message {
  public const ushort __MSGID__ = 19514;
  public const uint __VHASH__ = 3255208461;





  /// <summary>
  /// A single string, with the same field name, type and table byte as the tenet field of
  /// RequestBuildMG.
  /// </summary>
  public string tenet;



  #region PKit必要实现

  public RequestModTenet() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x1F,"tenet",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//================================================
// 公告修改
//================================================
public class RequestModBulletin : Message {
  public const ushort __MSGID__ = 19515;
  public const uint __VHASH__ = 222178797;





  /// <summary>
  /// A single string field, making a two-slot table like RequestModTenet.
  /// </summary>
  public string bulletin;



  #region PKit必要实现

  public RequestModBulletin() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x1F,"bulletin",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//================================================
// 军权修改
//================================================
public class RequestModAuthority : Message {
  public const ushort __MSGID__ = 19516;
  public const uint __VHASH__ = 3303884941;





  /// <summary>
  /// A class-typed field from TELNERIO.Common.MediumGuildDef. It is null until assigned.
  /// </summary>
  public MGMemberChangeAuthorityData data;



  #region PKit必要实现

  public RequestModAuthority() {}
  /// <summary>
  /// A record field takes three slots: one type byte, the name, and a typeof naming its class. It
  /// has no leading list byte, unlike the list fields elsewhere.
  /// </summary>
  public static readonly object[] __META__ = new object[] {
    (byte)0x66,"data",typeof(MGMemberChangeAuthorityData),
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

public partial class RequestLevelUpScale : Message {
  /// <summary>
  /// ID 19517. Because the class is partial, other declarations of it can add members. The table
  /// here lists only cost_type.
  /// </summary>
  public const ushort __MSGID__ = 19517;
  public const uint __VHASH__ = 283666948;





  public ushort cost_type;



  #region PKit必要实现

  public RequestLevelUpScale() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0xC,"cost_type",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//============================================
// 捐献
//============================================
public class RequestDonation : Message {
  public const ushort __MSGID__ = 19518;
  public const uint __VHASH__ = 2109352681;





  /// <summary>
  /// All three fields are ushort, so they share one table byte. Their table order, donation_type,
  /// fund_type, donation_for_tech_id, matches the declarations.
  /// </summary>
  public ushort donation_type;
  public ushort fund_type;

  /// <summary>
  /// Has the same ushort type as tech_id in RequestLevelUpTech, so both can hold values from 0 to
  /// 65535.
  /// </summary>
  public ushort donation_for_tech_id;



  #region PKit必要实现

  public RequestDonation() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0xC,"donation_type",
(byte)0xC,"fund_type",
(byte)0xC,"donation_for_tech_id",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//============================================
// 军事科技1:1:1（军团科技列表）
//============================================
public class RequestTechList : Message {
  /// <summary>
  /// Has no fields. ID 19519 and the version hash are all it sends.
  /// </summary>
  public const ushort __MSGID__ = 19519;
  public const uint __VHASH__ = 3675991078;






  #region PKit必要实现

  public RequestTechList() {}
  public static readonly object[] __META__ = new object[] {

};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//============================================
// 军事科技1:1:2 （军团科技升级）
//============================================
public class RequestLevelUpTech : Message {
  public const ushort __MSGID__ = 19520;
  public const uint __VHASH__ = 4000626553;





  /// <summary>
  /// tech_id is the only field, a ushort, giving a two-slot table.
  /// </summary>
  public ushort tech_id;



  #region PKit必要实现

  public RequestLevelUpTech() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0xC,"tech_id",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//================================================
// 转阵营
//================================================
public class RequestChangeFactionLevel : Message {
  public const ushort __MSGID__ = 19521;
  public const uint __VHASH__ = 1662533890;





  /// <summary>
  /// A signed short, the same type and name as the faction_level field of RequestBuildMG.
  /// </summary>
  public short faction_level;



  #region PKit必要实现

  public RequestChangeFactionLevel() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0xB,"faction_level",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//================================================
// 请求军团相关数据表
//================================================
public class RequestMGRelationDataList : Message {
  /// <summary>
  /// Has no fields, so the table is empty and only ID 19522 identifies the request.
  /// </summary>
  public const ushort __MSGID__ = 19522;
  public const uint __VHASH__ = 2176945225;






  #region PKit必要实现

  public RequestMGRelationDataList() {}
  public static readonly object[] __META__ = new object[] {

};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

//================================================
// 申请结盟
//================================================
public class RequestMGFriend : Message {
  public const ushort __MSGID__ = 19523;
  public const uint __VHASH__ = 1871320929;





  /// <summary>
  /// tar_mg_id is followed by is_cancel. This is the same ulong-then-bool table shape as
  /// RequestMGJoin, under a different first field name.
  /// </summary>
  public ulong tar_mg_id;
  public bool is_cancel;



  #region PKit必要实现

  public RequestMGFriend() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x10,"tar_mg_id",
(byte)0x1,"is_cancel",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

} // TELNERIO.Proto.C2OS_MG
