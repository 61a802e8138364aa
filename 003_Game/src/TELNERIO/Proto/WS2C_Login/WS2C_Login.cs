/*
 * Declares the login-stage messages with consecutive IDs from 6000 to 6014, with AutoTransferStart
 * and AutoTransferEnd at the ends. It also declares SubPWResultCodeType, which holds plain int
 * constants and is not a Message. Every Message subclass lists a tag and name for each field in
 * __META__, in declaration order, and returns its ID and hash as literals that must equal its
 * constants. Several replies tag an Int32 field with the raw value (byte)101 instead of a
 * TFieldType member.
 */
using System;
using System.Collections.Generic;
using PKit;

namespace TELNERIO.Proto.WS2C_Login{
////////////SubPWResultCodeType////////////
public class SubPWResultCodeType{
public const int SUCCESS = 0;
public const int FAIL_MISMATCH_PW = 1;
public const int FAIL_NOT_SUB_PW_MODE = 2;
public const int FAIL_INNER_SERVER = 3;
}//SubPWResultCodeType


////////////AutoTransferStart////////////
public class AutoTransferStart:Message{
public const ushort __MSGID__ = 6000;
public const uint __VHASH__ = 2589779283; 
public static readonly object[] __META__ = new object[]{
};

public AutoTransferStart (){
}
public override System.UInt16 messageID(){
return 6000;
}

public override System.UInt32 versionHash(){
return 2589779283;
 }
public override object[] metaData(){return __META__;}
}//AutoTransferStart


////////////ReplyDeleteRole////////////
public class ReplyDeleteRole:Message{
public const ushort __MSGID__ = 6001;
public const uint __VHASH__ = 946096210;
public System.UInt64 role_id;
/// <summary>
/// destroy_overtime is tagged FT_int, while role_status and result are also Int32 but carry the raw
/// (byte)101 tag. The same C# type therefore has two different tags in one message.
/// </summary>
public Int32 destroy_overtime;
public Int32 role_status;
public Int32 result; 
/// <summary>
/// The tag position of role_status and result holds a boxed byte rather than a TFieldType member.
/// Copy this exactly when adding or reordering fields.
/// </summary>
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ulong, "role_id", TFieldType.FT_int, "destroy_overtime"
, (byte)101, "role_status", (byte)101, "result"
};

public ReplyDeleteRole (){
}
public override System.UInt16 messageID(){
return 6001;
}

public override System.UInt32 versionHash(){
return 946096210;
 }
public override object[] metaData(){return __META__;}
}//ReplyDeleteRole


////////////ReplyRoleList////////////
public class ReplyRoleList:Message{
public const ushort __MSGID__ = 6002;
public const uint __VHASH__ = 1037313358;
/// <summary>
/// Null after construction. Its elements use the RoleSelectData Type named in __META__.
/// </summary>
public List<TELNERIO.Common.RoleDef.RoleSelectData> roles;
/// <summary>
/// result comes after the list in both the declaration order and the __META__ order.
/// </summary>
public Int32 result; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_vector, TFieldType.FT_compobj, "roles", typeof(TELNERIO.Common.RoleDef.RoleSelectData)
, (byte)101, "result"
};

public ReplyRoleList (){
}
public override System.UInt16 messageID(){
return 6002;
}

public override System.UInt32 versionHash(){
return 1037313358;
 }
public override object[] metaData(){return __META__;}
}//ReplyRoleList


////////////ReplyEnterScene////////////
public class ReplyEnterScene:Message{
public const ushort __MSGID__ = 6003;
public const uint __VHASH__ = 4161476561;
/// <summary>
/// This reply reports its outcome as a UInt16 err_code tagged FT_ushort, unlike the Int32 result
/// used by the other replies in this file.
/// </summary>
public System.UInt16 err_code;
public System.UInt64 role_id; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ushort, "err_code", TFieldType.FT_ulong, "role_id"
};

public ReplyEnterScene (){
}
public override System.UInt16 messageID(){
return 6003;
}

public override System.UInt32 versionHash(){
return 4161476561;
 }
public override object[] metaData(){return __META__;}
}//ReplyEnterScene


////////////ReplyRecoverRole////////////
public class ReplyRecoverRole:Message{
public const ushort __MSGID__ = 6004;
public const uint __VHASH__ = 403476666;
public System.UInt64 role_id;
public Int32 result; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ulong, "role_id", (byte)101, "result"
};

public ReplyRecoverRole (){
}
public override System.UInt16 messageID(){
return 6004;
}

public override System.UInt32 versionHash(){
return 403476666;
 }
public override object[] metaData(){return __META__;}
}//ReplyRecoverRole


////////////ReplyCreateRole////////////
public class ReplyCreateRole:Message{
public const ushort __MSGID__ = 6005;
public const uint __VHASH__ = 3808781382;
/// <summary>
/// A single composite of type RoleDataWS, null until assigned. __META__ describes it with
/// FT_compobj, the name and the Type.
/// </summary>
public TELNERIO.Common.RoleDef.RoleDataWS new_role;
public Int32 result; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_compobj, "new_role", typeof(TELNERIO.Common.RoleDef.RoleDataWS)
, (byte)101, "result"
};

public ReplyCreateRole (){
}
public override System.UInt16 messageID(){
return 6005;
}

public override System.UInt32 versionHash(){
return 3808781382;
 }
public override object[] metaData(){return __META__;}
}//ReplyCreateRole


////////////NotifyAccountGMLevel////////////
public class NotifyAccountGMLevel:Message{
public const ushort __MSGID__ = 6006;
public const uint __VHASH__ = 74644210;
/// <summary>
/// gm_level is signed and tagged with the named FT_int, not the raw byte tag.
/// </summary>
public Int32 gm_level; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_int, "gm_level"
};

public NotifyAccountGMLevel (){
}
public override System.UInt16 messageID(){
return 6006;
}

public override System.UInt32 versionHash(){
return 74644210;
 }
public override object[] metaData(){return __META__;}
}//NotifyAccountGMLevel


////////////NotifyQueue////////////
public class NotifyQueue:Message{
public const ushort __MSGID__ = 6007;
public const uint __VHASH__ = 1281538853;
/// <summary>
/// Both queue fields are unsigned 32-bit values tagged FT_uint.
/// </summary>
public System.UInt32 time_per_number;
public System.UInt32 queue_number; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_uint, "time_per_number", TFieldType.FT_uint, "queue_number"
};

public NotifyQueue (){
}
public override System.UInt16 messageID(){
return 6007;
}

public override System.UInt32 versionHash(){
return 1281538853;
 }
public override object[] metaData(){return __META__;}
}//NotifyQueue


////////////ReplyRoleRename////////////
public class ReplyRoleRename:Message{
public const ushort __MSGID__ = 6008;
public const uint __VHASH__ = 2485144394;
public System.UInt64 role_id;
/// <summary>
/// new_name is null until assigned, and result after it uses the raw byte tag.
/// </summary>
public string new_name;
public Int32 result; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ulong, "role_id", TFieldType.FT_string, "new_name"
, (byte)101, "result"
};

public ReplyRoleRename (){
}
public override System.UInt16 messageID(){
return 6008;
}

public override System.UInt32 versionHash(){
return 2485144394;
 }
public override object[] metaData(){return __META__;}
}//ReplyRoleRename


////////////NotifyBeginPayActivity////////////
public class NotifyBeginPayActivity:Message{
public const ushort __MSGID__ = 6009;
public const uint __VHASH__ = 4249313601;
/// <summary>
/// Nothing here checks that begin_time is not after end_time.
/// </summary>
public System.UInt32 begin_time;
public System.UInt32 end_time; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_uint, "begin_time", TFieldType.FT_uint, "end_time"
};

public NotifyBeginPayActivity (){
}
public override System.UInt16 messageID(){
return 6009;
}

public override System.UInt32 versionHash(){
return 4249313601;
 }
public override object[] metaData(){return __META__;}
}//NotifyBeginPayActivity


////////////ReplyCheckSubPW////////////
public class ReplyCheckSubPW:Message{
public const ushort __MSGID__ = 6010;
public const uint __VHASH__ = 3111101366;
/// <summary>
/// ReplyCheckSubPW and ReplySetSubPW share the tag layout ushort, ushort, bool. Only the last
/// field's name in __META__ differs, together with the ID and hash.
/// </summary>
public System.UInt16 result_code;
public System.UInt16 pw_invalid_count;
public bool is_for_change_sub_pw; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ushort, "result_code", TFieldType.FT_ushort, "pw_invalid_count"
, TFieldType.FT_bool, "is_for_change_sub_pw"
};

public ReplyCheckSubPW (){
}
public override System.UInt16 messageID(){
return 6010;
}

public override System.UInt32 versionHash(){
return 3111101366;
 }
public override object[] metaData(){return __META__;}
}//ReplyCheckSubPW


////////////ReplySetSubPW////////////
public class ReplySetSubPW:Message{
public const ushort __MSGID__ = 6011;
public const uint __VHASH__ = 2548835248;
public System.UInt16 result_code;
public System.UInt16 pw_invalid_count;
/// <summary>
/// is_change_pw is false after construction.
/// </summary>
public bool is_change_pw; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ushort, "result_code", TFieldType.FT_ushort, "pw_invalid_count"
, TFieldType.FT_bool, "is_change_pw"
};

public ReplySetSubPW (){
}
public override System.UInt16 messageID(){
return 6011;
}

public override System.UInt32 versionHash(){
return 2548835248;
 }
public override object[] metaData(){return __META__;}
}//ReplySetSubPW


////////////NotifyWebActivityOpen////////////
public class NotifyWebActivityOpen:Message{
public const ushort __MSGID__ = 6012;
public const uint __VHASH__ = 3871185441;
/// <summary>
/// A single WebActivityData composite, null until assigned.
/// </summary>
public TELNERIO.Common.WorldActivityDef.WebActivityData data; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_compobj, "data", typeof(TELNERIO.Common.WorldActivityDef.WebActivityData)
};

public NotifyWebActivityOpen (){
}
public override System.UInt16 messageID(){
return 6012;
}

public override System.UInt32 versionHash(){
return 3871185441;
 }
public override object[] metaData(){return __META__;}
}//NotifyWebActivityOpen


////////////NotifyWebActivityClose////////////
public class NotifyWebActivityClose:Message{
public const ushort __MSGID__ = 6013;
public const uint __VHASH__ = 604616085;
/// <summary>
/// The close notice carries only a UInt16 type, not the WebActivityData composite sent by
/// NotifyWebActivityOpen.
/// </summary>
public System.UInt16 web_activity_type; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ushort, "web_activity_type"
};

public NotifyWebActivityClose (){
}
public override System.UInt16 messageID(){
return 6013;
}

public override System.UInt32 versionHash(){
return 604616085;
 }
public override object[] metaData(){return __META__;}
}//NotifyWebActivityClose


////////////AutoTransferEnd////////////
public class AutoTransferEnd:Message{
/// <summary>
/// Takes 6014, the end of the range. The hash matches the other AutoTransferEnd classes.
/// </summary>
public const ushort __MSGID__ = 6014;
public const uint __VHASH__ = 2296468483; 
public static readonly object[] __META__ = new object[]{
};

public AutoTransferEnd (){
}
public override System.UInt16 messageID(){
return 6014;
}

public override System.UInt32 versionHash(){
return 2296468483;
 }
public override object[] metaData(){return __META__;}
}//AutoTransferEnd




}
