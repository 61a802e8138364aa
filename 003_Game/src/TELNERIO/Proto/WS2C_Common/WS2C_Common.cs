/*
 * Declares seven Message subclasses in this namespace with consecutive IDs from 2150 to 2156,
 * bracketed by the field-less AutoTransferStart and AutoTransferEnd. Each one reports its ID,
 * version hash and field tag list through the same three overrides, whose literals must track the
 * __MSGID__ and __VHASH__ constants. The two bracketing class names also appear in other
 * namespaces with other IDs, so references to them must be namespace-qualified.
 */
using System;
using System.Collections.Generic;
using PKit;

namespace TELNERIO.Proto.WS2C_Common{
////////////AutoTransferStart////////////
public class AutoTransferStart:Message{
/// <summary>
/// AutoTransferStart takes the first ID of the range. Its hash, 2589779283, is the same in every
/// AutoTransferStart shown.
/// </summary>
public const ushort __MSGID__ = 2150;
public const uint __VHASH__ = 2589779283; 
public static readonly object[] __META__ = new object[]{
};

public AutoTransferStart (){
}
public override System.UInt16 messageID(){
return 2150;
}

public override System.UInt32 versionHash(){
return 2589779283;
 }
public override object[] metaData(){return __META__;}
}//AutoTransferStart


////////////NotifyBillboardActivity2OnEnterGame////////////
public class NotifyBillboardActivity2OnEnterGame:Message{
public const ushort __MSGID__ = 2151;
public const uint __VHASH__ = 1336186963;
/// <summary>
/// This list is null until assigned. Its elements are composites, so __META__ gives FT_vector,
/// FT_compobj, the name, then the BillboardActivity2 Type.
/// </summary>
public List<TELNERIO.Common.BillboardDef.BillboardActivity2> activities; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_vector, TFieldType.FT_compobj, "activities", typeof(TELNERIO.Common.BillboardDef.BillboardActivity2)
};

public NotifyBillboardActivity2OnEnterGame (){
}
public override System.UInt16 messageID(){
return 2151;
}

public override System.UInt32 versionHash(){
return 1336186963;
 }
public override object[] metaData(){return __META__;}
}//NotifyBillboardActivity2OnEnterGame


////////////NotifyStartBillboardActivity2////////////
public class NotifyStartBillboardActivity2:Message{
public const ushort __MSGID__ = 2152;
public const uint __VHASH__ = 1412114795;
/// <summary>
/// A single composite rather than a list, so __META__ has only three entries: FT_compobj, the name
/// and the Type, with no FT_vector.
/// </summary>
public TELNERIO.Common.BillboardDef.BillboardActivity2 activity; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_compobj, "activity", typeof(TELNERIO.Common.BillboardDef.BillboardActivity2)
};

public NotifyStartBillboardActivity2 (){
}
public override System.UInt16 messageID(){
return 2152;
}

public override System.UInt32 versionHash(){
return 1412114795;
 }
public override object[] metaData(){return __META__;}
}//NotifyStartBillboardActivity2


////////////NotifyFinishBillboardActivity2////////////
public class NotifyFinishBillboardActivity2:Message{
public const ushort __MSGID__ = 2153;
public const uint __VHASH__ = 167494173;
/// <summary>
/// NotifyFinishBillboardActivity2 and NotifyDelBillboardActivity2 have identical fields and tags,
/// so the ID and hash are the only things that tell them apart.
/// </summary>
public System.UInt32 sequence_id; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_uint, "sequence_id"
};

public NotifyFinishBillboardActivity2 (){
}
public override System.UInt16 messageID(){
return 2153;
}

public override System.UInt32 versionHash(){
return 167494173;
 }
public override object[] metaData(){return __META__;}
}//NotifyFinishBillboardActivity2


////////////NotifyDelBillboardActivity2////////////
public class NotifyDelBillboardActivity2:Message{
public const ushort __MSGID__ = 2154;
public const uint __VHASH__ = 1759224004;
public System.UInt32 sequence_id; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_uint, "sequence_id"
};

public NotifyDelBillboardActivity2 (){
}
public override System.UInt16 messageID(){
return 2154;
}

public override System.UInt32 versionHash(){
return 1759224004;
 }
public override object[] metaData(){return __META__;}
}//NotifyDelBillboardActivity2


////////////NotifyPaySuccess////////////
public class NotifyPaySuccess:Message{
public const ushort __MSGID__ = 2155;
public const uint __VHASH__ = 113505578;
public System.UInt16 goods_id;
/// <summary>
/// money is unsigned 32-bit, so it cannot hold a negative amount.
/// </summary>
public System.UInt32 money;
/// <summary>
/// Strings are tagged FT_string. After construction order_id is null, not empty.
/// </summary>
public string order_id;
public System.UInt32 pay_time; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ushort, "goods_id", TFieldType.FT_uint, "money"
, TFieldType.FT_string, "order_id"
, TFieldType.FT_uint, "pay_time"
};

public NotifyPaySuccess (){
}
public override System.UInt16 messageID(){
return 2155;
}

public override System.UInt32 versionHash(){
return 113505578;
 }
public override object[] metaData(){return __META__;}
}//NotifyPaySuccess


////////////AutoTransferEnd////////////
public class AutoTransferEnd:Message{
/// <summary>
/// Takes 2156, the ID right after NotifyPaySuccess, which closes the range.
/// </summary>
public const ushort __MSGID__ = 2156;
public const uint __VHASH__ = 2296468483; 
public static readonly object[] __META__ = new object[]{
};

public AutoTransferEnd (){
}
public override System.UInt16 messageID(){
return 2156;
}

public override System.UInt32 versionHash(){
return 2296468483;
 }
public override object[] metaData(){return __META__;}
}//AutoTransferEnd




}
