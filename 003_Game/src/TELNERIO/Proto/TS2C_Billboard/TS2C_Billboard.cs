/*
 * Declares billboard messages as Message subclasses. Each one pairs public fields with three
 * descriptions: a __MSGID__ constant, a __VHASH__ constant, and a static __META__ array that lists
 * a type tag and name for each field in declaration order. The overrides messageID, versionHash
 * and metaData hand these out: the first two return literals equal to the constants, and the third
 * returns the array itself. IDs here run consecutively from 21476 to 21486, and the field-less
 * AutoTransferEnd takes the last one.
 */
using System;
using System.Collections.Generic;
using PKit;

namespace TELNERIO.Proto.TS2C_Billboard{
////////////ReplyBillboardRoleDatum////////////
public class ReplyBillboardRoleDatum:Message{
/// <summary>
/// messageID returns its own literal and does not read this constant, so changing one without the
/// other leaves the class reporting two different IDs.
/// </summary>
public const ushort __MSGID__ = 21476;
/// <summary>
/// versionHash repeats this value as a literal, so both have to be edited together.
/// </summary>
public const uint __VHASH__ = 4024178521;
public System.UInt16 billboard_period_type;
public System.UInt16 billboard_type;
public System.UInt32 page_index;
public System.UInt32 total_pages;
/// <summary>
/// The constructor assigns nothing, so this list is null after construction and must be filled
/// before use. Its element type has to match the typeof entry that ends __META__.
/// </summary>
public List<TELNERIO.Common.BillboardDef.BillboardRoleData> datum; 
/// <summary>
/// Entries run tag then name. A list takes two tags (FT_vector, then the element tag FT_compobj),
/// and a composite element adds its Type after the name. Traced here, four scalars take 8 entries
/// and datum takes 4, so the array holds 12 entries for five fields.
/// </summary>
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ushort, "billboard_period_type", TFieldType.FT_ushort, "billboard_type"
, TFieldType.FT_uint, "page_index", TFieldType.FT_uint, "total_pages"
, TFieldType.FT_vector, TFieldType.FT_compobj, "datum", typeof(TELNERIO.Common.BillboardDef.BillboardRoleData)
};

/// <summary>
/// Leaves every field at its default: numbers are zero and datum is null.
/// </summary>
public ReplyBillboardRoleDatum (){
}
/// <summary>
/// Returns a literal copy of __MSGID__, 21476.
/// </summary>
public override System.UInt16 messageID(){
return 21476;
}

public override System.UInt32 versionHash(){
return 4024178521;
 }
/// <summary>
/// Returns the one static array shared by all instances rather than a copy, so changing an element
/// changes it for every ReplyBillboardRoleDatum.
/// </summary>
public override object[] metaData(){return __META__;}
}//ReplyBillboardRoleDatum


////////////ReplyBillboardPetDatum////////////
public class ReplyBillboardPetDatum:Message{
public const ushort __MSGID__ = 21477;
public const uint __VHASH__ = 1716637602;
public System.UInt16 billboard_period_type;
public System.UInt16 billboard_type;
public System.UInt32 page_index;
public System.UInt32 total_pages;
/// <summary>
/// The element type appears twice, in this declaration and in the typeof at the end of __META__,
/// and the two must stay the same.
/// </summary>
public List<TELNERIO.Common.BillboardDef.BillboardPetData> datum; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ushort, "billboard_period_type", TFieldType.FT_ushort, "billboard_type"
, TFieldType.FT_uint, "page_index", TFieldType.FT_uint, "total_pages"
, TFieldType.FT_vector, TFieldType.FT_compobj, "datum", typeof(TELNERIO.Common.BillboardDef.BillboardPetData)
};

public ReplyBillboardPetDatum (){
}
public override System.UInt16 messageID(){
return 21477;
}

public override System.UInt32 versionHash(){
return 1716637602;
 }
public override object[] metaData(){return __META__;}
}//ReplyBillboardPetDatum


////////////ReplyBillboardMGDatum////////////
public class ReplyBillboardMGDatum:Message{
public const ushort __MSGID__ = 21478;
public const uint __VHASH__ = 2723572378;
public System.UInt16 billboard_period_type;
public System.UInt16 billboard_type;
public System.UInt32 page_index;
public System.UInt32 total_pages;
/// <summary>
/// The element type is BillboardMGData, and the last entry of __META__ names it again.
/// </summary>
public List<TELNERIO.Common.BillboardDef.BillboardMGData> datum; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ushort, "billboard_period_type", TFieldType.FT_ushort, "billboard_type"
, TFieldType.FT_uint, "page_index", TFieldType.FT_uint, "total_pages"
, TFieldType.FT_vector, TFieldType.FT_compobj, "datum", typeof(TELNERIO.Common.BillboardDef.BillboardMGData)
};

public ReplyBillboardMGDatum (){
}
public override System.UInt16 messageID(){
return 21478;
}

public override System.UInt32 versionHash(){
return 2723572378;
 }
public override object[] metaData(){return __META__;}
}//ReplyBillboardMGDatum


////////////ReplyBillboardFactionDatum////////////
public class ReplyBillboardFactionDatum:Message{
public const ushort __MSGID__ = 21479;
public const uint __VHASH__ = 83884786;
public System.UInt16 billboard_period_type;
public System.UInt16 billboard_type;
public System.UInt32 page_index;
public System.UInt32 total_pages;
/// <summary>
/// The element type is BillboardFactionData. If only this field changes, __META__ still names the
/// old type.
/// </summary>
public List<TELNERIO.Common.BillboardDef.BillboardFactionData> datum; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ushort, "billboard_period_type", TFieldType.FT_ushort, "billboard_type"
, TFieldType.FT_uint, "page_index", TFieldType.FT_uint, "total_pages"
, TFieldType.FT_vector, TFieldType.FT_compobj, "datum", typeof(TELNERIO.Common.BillboardDef.BillboardFactionData)
};

public ReplyBillboardFactionDatum (){
}
public override System.UInt16 messageID(){
return 21479;
}

public override System.UInt32 versionHash(){
return 83884786;
 }
public override object[] metaData(){return __META__;}
}//ReplyBillboardFactionDatum


////////////ReplyBillboardRank////////////
public class ReplyBillboardRank:Message{
/// <summary>
/// Continues the run of consecutive IDs at 21480.
/// </summary>
public const ushort __MSGID__ = 21480;
public const uint __VHASH__ = 2607710812;
public System.UInt16 billboard_period_type;
public System.UInt16 billboard_type;
/// <summary>
/// Declared as a single unsigned value, so __META__ has no list entries and holds six items for
/// three fields.
/// </summary>
public System.UInt32 rank; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ushort, "billboard_period_type", TFieldType.FT_ushort, "billboard_type"
, TFieldType.FT_uint, "rank"
};

public ReplyBillboardRank (){
}
public override System.UInt16 messageID(){
return 21480;
}

public override System.UInt32 versionHash(){
return 2607710812;
 }
public override object[] metaData(){return __META__;}
}//ReplyBillboardRank


////////////ReplyBillboardCreditMax////////////
public class ReplyBillboardCreditMax:Message{
public const ushort __MSGID__ = 21481;
public const uint __VHASH__ = 3718419553;
/// <summary>
/// This message has no billboard_period_type, unlike most others in the file, so its __META__
/// starts with billboard_type.
/// </summary>
public System.UInt16 billboard_type;
/// <summary>
/// Both credit fields are signed Int32 tagged FT_int, while the page and rank fields elsewhere in
/// the file are unsigned.
/// </summary>
public Int32 credit_max;
public Int32 credit_rank_max; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ushort, "billboard_type", TFieldType.FT_int, "credit_max"
, TFieldType.FT_int, "credit_rank_max"
};

public ReplyBillboardCreditMax (){
}
public override System.UInt16 messageID(){
return 21481;
}

public override System.UInt32 versionHash(){
return 3718419553;
 }
public override object[] metaData(){return __META__;}
}//ReplyBillboardCreditMax


////////////NotifyUpdateAllBillboards////////////
public class NotifyUpdateAllBillboards:Message{
public const ushort __MSGID__ = 21482;
public const uint __VHASH__ = 3354268256;
/// <summary>
/// The only field, so __META__ holds exactly two entries.
/// </summary>
public System.UInt16 billboard_period_type; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ushort, "billboard_period_type"
};

public NotifyUpdateAllBillboards (){
}
public override System.UInt16 messageID(){
return 21482;
}

public override System.UInt32 versionHash(){
return 3354268256;
 }
public override object[] metaData(){return __META__;}
}//NotifyUpdateAllBillboards


////////////ReplyBillboardRoleRankInfo////////////
public class ReplyBillboardRoleRankInfo:Message{
public const ushort __MSGID__ = 21483;
public const uint __VHASH__ = 3393652375;
public System.UInt16 billboard_period_type;
public System.UInt16 billboard_type;
/// <summary>
/// val is a UInt16 tagged FT_ushort.
/// </summary>
public System.UInt16 val;
public List<TELNERIO.Common.BillboardDef.BillboardRoleDataEx> datum; 
/// <summary>
/// The array is one flat sequence, so the line break that splits FT_vector, FT_compobj from the
/// name and Type carries no meaning. Only the entry order counts.
/// </summary>
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ushort, "billboard_period_type", TFieldType.FT_ushort, "billboard_type"
, TFieldType.FT_ushort, "val", TFieldType.FT_vector, TFieldType.FT_compobj
, "datum", typeof(TELNERIO.Common.BillboardDef.BillboardRoleDataEx)
};

public ReplyBillboardRoleRankInfo (){
}
public override System.UInt16 messageID(){
return 21483;
}

public override System.UInt32 versionHash(){
return 3393652375;
 }
public override object[] metaData(){return __META__;}
}//ReplyBillboardRoleRankInfo


////////////ReplyBillboardMGRankInfo////////////
public class ReplyBillboardMGRankInfo:Message{
public const ushort __MSGID__ = 21484;
public const uint __VHASH__ = 4029345721;
public System.UInt16 billboard_period_type;
public System.UInt16 billboard_type;
public System.UInt16 val;
/// <summary>
/// mg_id is 64-bit unsigned and is tagged FT_ulong to match.
/// </summary>
public System.UInt64 mg_id;
public List<TELNERIO.Common.BillboardDef.BillboardMGDataEx> datum;
/// <summary>
/// mg_rank comes after the list both here and in __META__. If fields are reordered, both orders
/// have to move together.
/// </summary>
public System.UInt16 mg_rank; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ushort, "billboard_period_type", TFieldType.FT_ushort, "billboard_type"
, TFieldType.FT_ushort, "val", TFieldType.FT_ulong, "mg_id"
, TFieldType.FT_vector, TFieldType.FT_compobj, "datum", typeof(TELNERIO.Common.BillboardDef.BillboardMGDataEx)
, TFieldType.FT_ushort, "mg_rank"
};

public ReplyBillboardMGRankInfo (){
}
public override System.UInt16 messageID(){
return 21484;
}

public override System.UInt32 versionHash(){
return 4029345721;
 }
public override object[] metaData(){return __META__;}
}//ReplyBillboardMGRankInfo


////////////ReplyBillboardActivityRankInfo////////////
public class ReplyBillboardActivityRankInfo:Message{
public const ushort __MSGID__ = 21485;
public const uint __VHASH__ = 392628137;
public System.UInt16 billboard_type;
/// <summary>
/// Nothing in the class ties count to datum.Count, so the two can disagree unless whoever fills the
/// message keeps them equal.
/// </summary>
public System.UInt16 count;
public List<TELNERIO.Common.BillboardDef.BillboardActivityRoleData> datum;
/// <summary>
/// your_rank is unsigned and tagged FT_uint, while your_val below is signed and tagged FT_int.
/// </summary>
public System.UInt32 your_rank;
public Int32 your_val; 
public static readonly object[] __META__ = new object[]{
TFieldType.FT_ushort, "billboard_type", TFieldType.FT_ushort, "count"
, TFieldType.FT_vector, TFieldType.FT_compobj, "datum", typeof(TELNERIO.Common.BillboardDef.BillboardActivityRoleData)
, TFieldType.FT_uint, "your_rank", TFieldType.FT_int, "your_val"
};

public ReplyBillboardActivityRankInfo (){
}
public override System.UInt16 messageID(){
return 21485;
}

public override System.UInt32 versionHash(){
return 392628137;
 }
public override object[] metaData(){return __META__;}
}//ReplyBillboardActivityRankInfo


////////////AutoTransferEnd////////////
public class AutoTransferEnd:Message{
public const ushort __MSGID__ = 21486;
/// <summary>
/// This hash value is the same for every AutoTransferEnd in these files, while the ID differs in
/// each namespace.
/// </summary>
public const uint __VHASH__ = 2296468483; 
/// <summary>
/// Has no fields, so metaData returns a zero-length array rather than null.
/// </summary>
public static readonly object[] __META__ = new object[]{
};

public AutoTransferEnd (){
}
public override System.UInt16 messageID(){
return 21486;
}

public override System.UInt32 versionHash(){
return 2296468483;
 }
public override object[] metaData(){return __META__;}
}//AutoTransferEnd




}
