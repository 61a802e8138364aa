/*
 * Declares three Message subclasses with consecutive IDs from 7416 to 7418. NotifyUseRedeemCode,
 * which carries a single UInt16 result_code, sits between the field-less AutoTransferStart and
 * AutoTransferEnd. Each override returns a literal copy of the __MSGID__ or __VHASH__ constant, so
 * each pair has to be edited together.
 */
using System;
using PKit;

namespace TELNERIO.Proto.WS2C_RedeemCode{
////////////AutoTransferStart////////////
public class AutoTransferStart:Message{
public const ushort __MSGID__ = 7416;
public const uint __VHASH__ = 2589779283; 
public static readonly object[] __META__ = new object[]{
};

public AutoTransferStart (){
}
public override System.UInt16 messageID(){
return 7416;
}

public override System.UInt32 versionHash(){
return 2589779283;
 }
public override object[] metaData(){return __META__;}
}//AutoTransferStart


////////////NotifyUseRedeemCode////////////
public class NotifyUseRedeemCode:Message{
public const ushort __MSGID__ = 7417;
public const uint __VHASH__ = 3098697400;
/// <summary>
/// Zero after construction. A single FT_ushort entry in __META__ describes it.
/// </summary>
public System.UInt16 result_code; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ushort, "result_code"
};

public NotifyUseRedeemCode (){
}
public override System.UInt16 messageID(){
return 7417;
}

public override System.UInt32 versionHash(){
return 3098697400;
 }
public override object[] metaData(){return __META__;}
}//NotifyUseRedeemCode


////////////AutoTransferEnd////////////
public class AutoTransferEnd:Message{
public const ushort __MSGID__ = 7418;
public const uint __VHASH__ = 2296468483; 
public static readonly object[] __META__ = new object[]{
};

public AutoTransferEnd (){
}
public override System.UInt16 messageID(){
return 7418;
}

public override System.UInt32 versionHash(){
return 2296468483;
 }
public override object[] metaData(){return __META__;}
}//AutoTransferEnd




}
