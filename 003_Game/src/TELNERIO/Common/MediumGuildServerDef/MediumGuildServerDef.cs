/*
 * Declares three parameter records, each a PKit Struct that reports a constant version hash
 * through versionHash and a field table through metaData. Each table lists the fields in
 * declaration order as an OP type code followed by the field name, so a field and its table entry
 * have to change together.
 */
using System;
using PKit;
namespace TELNERIO.Common.MediumGuildServerDef {
public class DBEventParamsDeclareProtectExpireTimeChange : Struct {
	public const uint __VHASH__ = 2419019312U;
	public UInt64 mg_id;
	public uint declare_protect_expire_time;
	public DBEventParamsDeclareProtectExpireTimeChange() {
	}
	public static readonly object[] __META__ = new object[] { (byte)OP.UI64, "mg_id", (byte)OP.UI32, "declare_protect_expire_time" };
	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__;}
}	// end of class DBEventParamsDeclareProtectExpireTimeChange
public class DBEventParamsDomainChange : Struct {
	public const uint __VHASH__ = 3972053020U;
	public DomainData4SL data;
	public bool is_delete;
	public DBEventParamsDomainChange() {
	}
	/// <summary>
	/// A nested struct field takes three entries, not two: STRUCT_REF, the name, then its Type. The
	/// empty constructor leaves data null until it is assigned.
	/// </summary>
	public static readonly object[] __META__ = new object[] { (byte)OP.STRUCT_REF, "data", typeof(DomainData4SL), (byte)OP.BOOLEAN, "is_delete" };
	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__;}
}	// end of class DBEventParamsDomainChange
public class DBEventParamsManorWar : Struct {
	public const uint __VHASH__ = 2433806314U;
	public UInt64 mg_id;
	public UInt64 tar_mg_id;
	public bool is_clear;
	public DBEventParamsManorWar() {
	}
	public static readonly object[] __META__ = new object[] { (byte)OP.UI64, "mg_id", (byte)OP.UI64, "tar_mg_id", (byte)OP.BOOLEAN, "is_clear" };
	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__;}
}	// end of class DBEventParamsManorWar
}	// end of namespace
