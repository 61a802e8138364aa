/*
 * Declares world tech messages with consecutive IDs from 11800 to 11811, with the field-less
 * AutoTransferStart and AutoTransferEnd at the ends. Payloads are lists of UInt16 tech ids or
 * composites from WorldTechDef, such as EffectNode, WTechInst, WTechData and WTechDataEx. In
 * __META__, each is given as a tag, a name and, for composites, a Type. messageID and versionHash
 * return literals that must match the class constants.
 */
using System;
using System.Collections.Generic;
using PKit;

namespace TELNERIO.Proto.WS2C_WorldTech{
////////////AutoTransferStart////////////
public class AutoTransferStart:Message{
public const ushort __MSGID__ = 11800;
public const uint __VHASH__ = 2589779283; 
public static readonly object[] __META__ = new object[]{
};

public AutoTransferStart (){
}
public override System.UInt16 messageID(){
return 11800;
}

public override System.UInt32 versionHash(){
return 2589779283;
 }
public override object[] metaData(){return __META__;}
}//AutoTransferStart


////////////NotifyWTechEffect////////////
public class NotifyWTechEffect:Message{
public const ushort __MSGID__ = 11801;
public const uint __VHASH__ = 290523147;
/// <summary>
/// A list of a primitive, so __META__ gives FT_vector, FT_ushort and the name with no Type after
/// it. A composite list adds the Type.
/// </summary>
public List<System.UInt16> tech_ids;
public List<TELNERIO.Common.WorldTechDef.EffectNode> effects; 
/// <summary>
/// Traced here, tech_ids takes three entries and effects takes four (FT_vector, FT_compobj, name,
/// Type), so the array holds seven entries for two fields.
/// </summary>
public static readonly object[] __META__ = new object[]{
TFieldType.FT_vector, TFieldType.FT_ushort, "tech_ids", TFieldType.FT_vector, TFieldType.FT_compobj
, "effects", typeof(TELNERIO.Common.WorldTechDef.EffectNode)
};

public NotifyWTechEffect (){
}
public override System.UInt16 messageID(){
return 11801;
}

public override System.UInt32 versionHash(){
return 290523147;
 }
public override object[] metaData(){return __META__;}
}//NotifyWTechEffect


////////////ReplyWTechLastest////////////
public class ReplyWTechLastest:Message{
public const ushort __MSGID__ = 11802;
public const uint __VHASH__ = 3719416505;
/// <summary>
/// The same single-field layout as NotifyWTechDeveloppedList; the two differ only in ID and hash.
/// </summary>
public List<System.UInt16> tech_ids; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_vector, TFieldType.FT_ushort, "tech_ids"
};

public ReplyWTechLastest (){
}
public override System.UInt16 messageID(){
return 11802;
}

public override System.UInt32 versionHash(){
return 3719416505;
 }
public override object[] metaData(){return __META__;}
}//ReplyWTechLastest


////////////ReplyWTechBranch////////////
public class ReplyWTechBranch:Message{
public const ushort __MSGID__ = 11803;
public const uint __VHASH__ = 3588687198;
/// <summary>
/// branch comes before the WTechInst list in both the declaration and __META__.
/// </summary>
public System.UInt16 branch;
public List<TELNERIO.Common.WorldTechDef.WTechInst> insts; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ushort, "branch", TFieldType.FT_vector, TFieldType.FT_compobj
, "insts", typeof(TELNERIO.Common.WorldTechDef.WTechInst)
};

public ReplyWTechBranch (){
}
public override System.UInt16 messageID(){
return 11803;
}

public override System.UInt32 versionHash(){
return 3588687198;
 }
public override object[] metaData(){return __META__;}
}//ReplyWTechBranch


////////////ReplyWTechArchive////////////
public class ReplyWTechArchive:Message{
public const ushort __MSGID__ = 11804;
public const uint __VHASH__ = 198535487;
/// <summary>
/// A single WTechInst, null until assigned.
/// </summary>
public TELNERIO.Common.WorldTechDef.WTechInst inst; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_compobj, "inst", typeof(TELNERIO.Common.WorldTechDef.WTechInst)
};

public ReplyWTechArchive (){
}
public override System.UInt16 messageID(){
return 11804;
}

public override System.UInt32 versionHash(){
return 198535487;
 }
public override object[] metaData(){return __META__;}
}//ReplyWTechArchive


////////////NotifyWTechActive////////////
public class NotifyWTechActive:Message{
public const ushort __MSGID__ = 11805;
public const uint __VHASH__ = 3610614631;
public TELNERIO.Common.WorldTechDef.WTechInst inst;
/// <summary>
/// activer_job follows inst here, and in __META__ it follows the WTechInst Type entry on the same
/// line.
/// </summary>
public System.UInt16 activer_job; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_compobj, "inst", typeof(TELNERIO.Common.WorldTechDef.WTechInst), TFieldType.FT_ushort, "activer_job"
};

public NotifyWTechActive (){
}
public override System.UInt16 messageID(){
return 11805;
}

public override System.UInt32 versionHash(){
return 3610614631;
 }
public override object[] metaData(){return __META__;}
}//NotifyWTechActive


////////////ReplyDeveloppingWTech////////////
public class ReplyDeveloppingWTech:Message{
public const ushort __MSGID__ = 11806;
public const uint __VHASH__ = 1371685764;
/// <summary>
/// Elements are WTechDataEx, not the WTechData composite that NotifyWTechDonationSuccess carries.
/// </summary>
public List<TELNERIO.Common.WorldTechDef.WTechDataEx> developping_techs; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_vector, TFieldType.FT_compobj, "developping_techs", typeof(TELNERIO.Common.WorldTechDef.WTechDataEx)
};

public ReplyDeveloppingWTech (){
}
public override System.UInt16 messageID(){
return 11806;
}

public override System.UInt32 versionHash(){
return 1371685764;
 }
public override object[] metaData(){return __META__;}
}//ReplyDeveloppingWTech


////////////NotifyWTechDonationSuccess////////////
public class NotifyWTechDonationSuccess:Message{
public const ushort __MSGID__ = 11807;
public const uint __VHASH__ = 2070546518;
/// <summary>
/// A single WTechData composite, null until assigned.
/// </summary>
public TELNERIO.Common.WorldTechDef.WTechData wtech_dev_data; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_compobj, "wtech_dev_data", typeof(TELNERIO.Common.WorldTechDef.WTechData)
};

public NotifyWTechDonationSuccess (){
}
public override System.UInt16 messageID(){
return 11807;
}

public override System.UInt32 versionHash(){
return 2070546518;
 }
public override object[] metaData(){return __META__;}
}//NotifyWTechDonationSuccess


////////////NotifyWTechDevelopSuccess////////////
public class NotifyWTechDevelopSuccess:Message{
public const ushort __MSGID__ = 11808;
public const uint __VHASH__ = 574264405;
/// <summary>
/// A single tech_id plus an EffectNode list, the same element type NotifyWTechEffect uses.
/// </summary>
public System.UInt16 tech_id;
public List<TELNERIO.Common.WorldTechDef.EffectNode> effects; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ushort, "tech_id", TFieldType.FT_vector, TFieldType.FT_compobj, "effects"
, typeof(TELNERIO.Common.WorldTechDef.EffectNode)
};

public NotifyWTechDevelopSuccess (){
}
public override System.UInt16 messageID(){
return 11808;
}

public override System.UInt32 versionHash(){
return 574264405;
 }
public override object[] metaData(){return __META__;}
}//NotifyWTechDevelopSuccess


////////////NotifyDeveloppingWTechExisted////////////
public class NotifyDeveloppingWTechExisted:Message{
public const ushort __MSGID__ = 11809;
public const uint __VHASH__ = 3603706938;
/// <summary>
/// is_existed is false after construction.
/// </summary>
public bool is_existed; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_bool, "is_existed"
};

public NotifyDeveloppingWTechExisted (){
}
public override System.UInt16 messageID(){
return 11809;
}

public override System.UInt32 versionHash(){
return 3603706938;
 }
public override object[] metaData(){return __META__;}
}//NotifyDeveloppingWTechExisted


////////////NotifyWTechDeveloppedList////////////
public class NotifyWTechDeveloppedList:Message{
public const ushort __MSGID__ = 11810;
public const uint __VHASH__ = 2111486141;
/// <summary>
/// Null until assigned, and tagged as a UInt16 list without a Type entry.
/// </summary>
public List<System.UInt16> tech_ids; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_vector, TFieldType.FT_ushort, "tech_ids"
};

public NotifyWTechDeveloppedList (){
}
public override System.UInt16 messageID(){
return 11810;
}

public override System.UInt32 versionHash(){
return 2111486141;
 }
public override object[] metaData(){return __META__;}
}//NotifyWTechDeveloppedList


////////////AutoTransferEnd////////////
public class AutoTransferEnd:Message{
/// <summary>
/// Takes 11811, the last ID of the range. The hash is shared with every other AutoTransferEnd.
/// </summary>
public const ushort __MSGID__ = 11811;
public const uint __VHASH__ = 2296468483; 
public static readonly object[] __META__ = new object[]{
};

public AutoTransferEnd (){
}
public override System.UInt16 messageID(){
return 11811;
}

public override System.UInt32 versionHash(){
return 2296468483;
 }
public override object[] metaData(){return __META__;}
}//AutoTransferEnd




}
