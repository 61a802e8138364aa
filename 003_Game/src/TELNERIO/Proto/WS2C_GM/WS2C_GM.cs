/*
 * Declares three Message subclasses with IDs 21275 to 21277: ReplyGMBan sits between the
 * field-less AutoTransferStart and AutoTransferEnd. Each override returns a literal that has to
 * match the class's __MSGID__ or __VHASH__ constant. Only System and PKit are imported because no
 * message here holds a list.
 */
using System;
using PKit;

namespace TELNERIO.Proto.WS2C_GM{
////////////AutoTransferStart////////////
public class AutoTransferStart:Message{
public const ushort __MSGID__ = 21275;
public const uint __VHASH__ = 2589779283; 
public static readonly object[] __META__ = new object[]{
};

public AutoTransferStart (){
}
public override System.UInt16 messageID(){
return 21275;
}

public override System.UInt32 versionHash(){
return 2589779283;
 }
public override object[] metaData(){return __META__;}
}//AutoTransferStart


////////////ReplyGMBan////////////
public class ReplyGMBan:Message{
public const ushort __MSGID__ = 21276;
public const uint __VHASH__ = 3991606875;
public System.UInt16 result_code;
/// <summary>
/// is_ban is a bool tagged FT_bool, and it is false after construction.
/// </summary>
public bool is_ban;
public System.UInt16 opt_type;
/// <summary>
/// The string target is null until assigned.
/// </summary>
public string target; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ushort, "result_code", TFieldType.FT_bool, "is_ban"
, TFieldType.FT_ushort, "opt_type", TFieldType.FT_string, "target"
};

public ReplyGMBan (){
}
public override System.UInt16 messageID(){
return 21276;
}

public override System.UInt32 versionHash(){
return 3991606875;
 }
public override object[] metaData(){return __META__;}
}//ReplyGMBan


////////////AutoTransferEnd////////////
public class AutoTransferEnd:Message{
public const ushort __MSGID__ = 21277;
public const uint __VHASH__ = 2296468483; 
public static readonly object[] __META__ = new object[]{
};

public AutoTransferEnd (){
}
public override System.UInt16 messageID(){
return 21277;
}

public override System.UInt32 versionHash(){
return 2296468483;
 }
public override object[] metaData(){return __META__;}
}//AutoTransferEnd




}
