/*
 * Declares network message classes and small data-structure classes for several game subsystems,
 * each subsystem in its own namespace. Each class holds an ID constant (messages only), a
 * version-hash constant, public payload fields, and a static __META__ array that lists every field
 * in declaration order, with a tag byte before each name. Every Message subclass overrides
 * messageID, versionHash and metaData to return its constants, so code holding only a base Message
 * reference can read them. Struct subclasses override only the last two. Plain classes of Int32
 * constants name the code values, and message IDs run consecutively within each namespace.
 */
#pragma warning disable 1591

namespace TELNERIO.Proto.OS2C_MG {
	using System;
	using System.Collections.Generic;
	using PKit;
	using DataHelper;

	/// <summary>
	/// Carries a single bool payload. The constructor sets nothing, so in_impeach is false until
	/// the sender assigns it.
	/// </summary>
	public class NotifyMGImpeach : Message
	{

		/// <summary>
		/// IDs 32123–32124 do not overlap the ranges used by the other namespaces here (7601–7603,
		/// 18200–18215, 17000–17005, 3750–3758, 7700–7705), so a bare ID is unique across this
		/// document.
		/// </summary>
		public const UInt16 __MSGID__ = 32123;
		public const UInt32 __VHASH__ = 140547185;
	
		public bool	in_impeach;
		 
		
		public NotifyMGImpeach() {}
		 
		/// <summary>
		/// Holds one tag byte and one field name per field, so a single bool field gives two
		/// elements. Because the array is static readonly, only the reference is fixed. Its
		/// elements are shared by every instance and by every caller of metaData, so changing one
		/// changes the layout seen everywhere.
		/// </summary>
		public static readonly object[] __META__ = {
			(Byte)1, "in_impeach", 
		};
		

		/// <summary>
		/// These three overrides are the only way code typed against Message reaches this class's
		/// constants. Each override returns the static value, not a per-instance copy.
		/// </summary>
		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Has no fields, so two instances differ only by type. The ID alone tells this message apart
	/// from the AutoTransferEnd classes in other namespaces.
	/// </summary>
	public class AutoTransferEnd : Message
	{

		public const UInt16 __MSGID__ = 32124;
		/// <summary>
		/// This same hash appears on every AutoTransferEnd in the document, whatever the namespace
		/// or ID (32124, 7603, 18215, 17005, 3758). Only messageID distinguishes them, never
		/// versionHash.
		/// </summary>
		public const UInt32 __VHASH__ = 2296468483;
	
		
		public AutoTransferEnd() {}
		 
		/// <summary>
		/// Empty, matching the lack of fields. metaData therefore returns a zero-length array, not
		/// null.
		/// </summary>
		public static readonly object[] __META__ = {
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

}

namespace TELNERIO.Proto.OS2C_RedeemCode {
	using System;
	using System.Collections.Generic;
	using PKit;
	using DataHelper;

	/// <summary>
	/// The same class name is declared in OS2C_Team, PropertyDispatch, S2C_AccuratePush and
	/// S2C_BattleField. Code importing more than one of these namespaces must qualify the name, or
	/// C# reports an ambiguous reference.
	/// </summary>
	public class AutoTransferStart : Message
	{

		/// <summary>
		/// Opens this namespace's run 7601–7603. NotifyUseRedeemCode takes 7602 and AutoTransferEnd
		/// takes 7603.
		/// </summary>
		public const UInt16 __MSGID__ = 7601;
		/// <summary>
		/// Every AutoTransferStart in the document has this hash (IDs 7601, 18200, 17000, 3750,
		/// 7700), so only the ID separates them.
		/// </summary>
		public const UInt32 __VHASH__ = 2589779283;
	
		
		public AutoTransferStart() {}
		 
		public static readonly object[] __META__ = {
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Carries one UInt16 code and nothing else.
	/// </summary>
	public class NotifyUseRedeemCode : Message
	{

		public const UInt16 __MSGID__ = 7602;
		public const UInt32 __VHASH__ = 3098697400;
	
		/// <summary>
		/// Reads 0 after construction. No constant table in this namespace gives names to its
		/// values.
		/// </summary>
		public UInt16	result_code;
		 
		
		public NotifyUseRedeemCode() {}
		 
		/// <summary>
		/// The tag byte before the name is the one used for every UInt16 field in this document.
		/// </summary>
		public static readonly object[] __META__ = {
			(Byte)12, "result_code", 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Closes the 7601–7603 run. It repeats the empty payload and shared hash of the MG namespace's
	/// class of the same name.
	/// </summary>
	public class AutoTransferEnd : Message
	{

		public const UInt16 __MSGID__ = 7603;
		public const UInt32 __VHASH__ = 2296468483;
	
		
		public AutoTransferEnd() {}
		 
		public static readonly object[] __META__ = {
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

}

namespace TELNERIO.Proto.OS2C_Team {
	using System;
	using System.Collections.Generic;
	using PKit;
	using DataHelper;

	/// <summary>
	/// Plain class of Int32 constants, not an enum. Because they are small constants, C# converts
	/// them implicitly to a UInt16 field. For example, err_code =
	/// TeamOperationFailureType.TOFT_HAS_TEAM compiles since 3 fits. A non-constant Int32 would
	/// need an explicit cast.
	/// </summary>
	public class TeamOperationFailureType
	{
		/// <summary>
		/// Value 0 equals the default of an unassigned UInt16 field, so a message whose code was
		/// never set compares equal to TOFT_INVALID.
		/// </summary>
		public const Int32 TOFT_INVALID = 0;
		public const Int32 TOFT_Offline = 1;
		public const Int32 TOFT_No_Authority = 2;
		public const Int32 TOFT_HAS_TEAM = 3;
	}

	/// <summary>
	/// First of sixteen consecutive team IDs, 18200 through 18215, one per message class in this
	/// namespace.
	/// </summary>
	public class AutoTransferStart : Message
	{

		public const UInt16 __MSGID__ = 18200;
		public const UInt32 __VHASH__ = 2589779283;
	
		
		public AutoTransferStart() {}
		 
		public static readonly object[] __META__ = {
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Gives a full team snapshot: ID, the receiver's member status, the leader, the allocation
	/// mode, and the member list.
	/// </summary>
	public class NotifyTeamInfo : Message
	{

		public const UInt16 __MSGID__ = 18201;
		public const UInt32 __VHASH__ = 2471576914;
	
		public UInt32	team_id;
		public UInt16	member_status;
		/// <summary>
		/// UInt64, the same width as every role_id field in this document.
		/// </summary>
		public UInt64	leader_role_id;
		/// <summary>
		/// UInt16, like the alloc_mode carried alone by NotifyChangeTeamAllocMode.
		/// </summary>
		public UInt16	alloc_mode;
		/// <summary>
		/// Null after construction, because the empty constructor allocates nothing. The element
		/// type is declared in TELNERIO.Common.TeamDef.
		/// </summary>
		public List<TELNERIO.Common.TeamDef.TeamMemberProfile>	team_members;
		 
		
		public NotifyTeamInfo() {}
		 
		/// <summary>
		/// A list field gets two tag bytes before its name, and a typeof after it naming the
		/// element class. Scalar fields get one tag and no typeof. Entry order follows the field
		/// order above: team_id, member_status, leader_role_id, alloc_mode, team_members.
		/// </summary>
		public static readonly object[] __META__ = {
			(Byte)14, "team_id", (Byte)12, "member_status", (Byte)16, "leader_role_id", (Byte)12, "alloc_mode", (Byte)111, (Byte)102, "team_members", typeof(TELNERIO.Common.TeamDef.TeamMemberProfile), 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Pairs one role with a list of changes for that role.
	/// </summary>
	public class NotifyTeamMateDataChange : Message
	{

		public const UInt16 __MSGID__ = 18202;
		public const UInt32 __VHASH__ = 3295294594;
	
		public UInt64	role_id;
		/// <summary>
		/// Null until assigned. Elements are TeamDef.TeamMemberDataChange objects, described
		/// through the typeof in __META__.
		/// </summary>
		public List<TELNERIO.Common.TeamDef.TeamMemberDataChange>	change_datum;
		 
		
		public NotifyTeamMateDataChange() {}
		 
		/// <summary>
		/// Scalar entry first, then the list entry with its two tags and typeof, matching the field
		/// order.
		/// </summary>
		public static readonly object[] __META__ = {
			(Byte)16, "role_id", (Byte)111, (Byte)102, "change_datum", typeof(TELNERIO.Common.TeamDef.TeamMemberDataChange), 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Carries only the role ID as payload.
	/// </summary>
	public class NotifyTeamTransferLeader : Message
	{

		public const UInt16 __MSGID__ = 18203;
		public const UInt32 __VHASH__ = 1239726974;
	
		public UInt64	role_id;
		 
		
		public NotifyTeamTransferLeader() {}
		 
		public static readonly object[] __META__ = {
			(Byte)16, "role_id", 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Pairs the role that left with a UInt16 reason. Both are 0 until set.
	/// </summary>
	public class NotifyTeamQuit : Message
	{

		public const UInt16 __MSGID__ = 18204;
		public const UInt32 __VHASH__ = 2828863242;
	
		public UInt64	role_id;
		public UInt16	reason;
		 
		
		public NotifyTeamQuit() {}
		 
		public static readonly object[] __META__ = {
			(Byte)16, "role_id", (Byte)12, "reason", 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Empty payload. The ID 18205 alone marks the event.
	/// </summary>
	public class NotifyTeamDismiss : Message
	{

		public const UInt16 __MSGID__ = 18205;
		public const UInt32 __VHASH__ = 3151597019;
	
		
		public NotifyTeamDismiss() {}
		 
		public static readonly object[] __META__ = {
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Holds two fields, err_code then role_id, and __META__ keeps that order.
	/// </summary>
	public class ReplyTeamOperationFailure : Message
	{

		public const UInt16 __MSGID__ = 18206;
		public const UInt32 __VHASH__ = 837801015;
	
		/// <summary>
		/// UInt16, so TeamOperationFailureType constants (0–3) can be assigned directly, as
		/// constant conversions.
		/// </summary>
		public UInt16	err_code;
		public UInt64	role_id;
		 
		
		public ReplyTeamOperationFailure() {}
		 
		public static readonly object[] __META__ = {
			(Byte)12, "err_code", (Byte)16, "role_id", 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Carries only the new alloc_mode value.
	/// </summary>
	public class NotifyChangeTeamAllocMode : Message
	{

		public const UInt16 __MSGID__ = 18207;
		public const UInt32 __VHASH__ = 2231029025;
	
		public UInt16	alloc_mode;
		 
		
		public NotifyChangeTeamAllocMode() {}
		 
		public static readonly object[] __META__ = {
			(Byte)12, "alloc_mode", 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Like NotifyTeamInfo but without member_status or alloc_mode. Its list holds TeamMemberDesc
	/// elements, not TeamMemberProfile.
	/// </summary>
	public class ReplyTeamDesc : Message
	{

		public const UInt16 __MSGID__ = 18208;
		public const UInt32 __VHASH__ = 1664703846;
	
		public UInt32	team_id;
		public UInt64	leader_role_id;
		/// <summary>
		/// Null until assigned. The typeof in __META__ names TeamDef.TeamMemberDesc.
		/// </summary>
		public List<TELNERIO.Common.TeamDef.TeamMemberDesc>	members;
		 
		
		public ReplyTeamDesc() {}
		 
		public static readonly object[] __META__ = {
			(Byte)14, "team_id", (Byte)16, "leader_role_id", (Byte)111, (Byte)102, "members", typeof(TELNERIO.Common.TeamDef.TeamMemberDesc), 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Carries only a UInt16 err_code.
	/// </summary>
	public class ReplyPublishTeamWorldAD : Message
	{

		public const UInt16 __MSGID__ = 18209;
		public const UInt32 __VHASH__ = 4124415742;
	
		public UInt16	err_code;
		 
		
		public ReplyPublishTeamWorldAD() {}
		 
		public static readonly object[] __META__ = {
			(Byte)12, "err_code", 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Mixes three UInt16 fields with one string. Unlike the team_id of NotifyTeamInfo and
	/// ReplyTeamDesc, team_id here is declared UInt16.
	/// </summary>
	public class NotifyTeamWorldAD : Message
	{

		public const UInt16 __MSGID__ = 18210;
		public const UInt32 __VHASH__ = 568277935;
	
		public UInt16	map_id;
		public UInt16	team_id;
		/// <summary>
		/// Null after construction. Its tag byte differs from every numeric tag and matches
		/// team_member_name in the battle-field classes.
		/// </summary>
		public string	role_name;
		public UInt16	vip_level;
		 
		
		public NotifyTeamWorldAD() {}
		 
		/// <summary>
		/// The four entries follow declaration order. The string field's tag sits between UInt16
		/// tags.
		/// </summary>
		public static readonly object[] __META__ = {
			(Byte)12, "map_id", (Byte)12, "team_id", (Byte)31, "role_name", (Byte)12, "vip_level", 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Carries a single UInt32 next_ad_time.
	/// </summary>
	public class NotifyNextTeamWorldADTime : Message
	{

		public const UInt16 __MSGID__ = 18211;
		public const UInt32 __VHASH__ = 3082424235;
	
		/// <summary>
		/// Tagged with the same byte as every UInt32 field here, such as team_id and rule_id.
		/// </summary>
		public UInt32	next_ad_time;
		 
		
		public NotifyNextTeamWorldADTime() {}
		 
		public static readonly object[] __META__ = {
			(Byte)14, "next_ad_time", 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Carries only the target map ID.
	/// </summary>
	public class NotifyTeamMatchTarMapID : Message
	{

		public const UInt16 __MSGID__ = 18212;
		public const UInt32 __VHASH__ = 911510945;
	
		public UInt16	tar_map_id;
		 
		
		public NotifyTeamMatchTarMapID() {}
		 
		public static readonly object[] __META__ = {
			(Byte)12, "tar_map_id", 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Carries the target map and a list of members described by TeamDef.UnmatchTeamMember.
	/// </summary>
	public class NotifyTeamMatchResult : Message
	{

		public const UInt16 __MSGID__ = 18213;
		public const UInt32 __VHASH__ = 1505425909;
	
		public UInt16	tar_map_id;
		/// <summary>
		/// Null until assigned. The element type comes from the typeof in __META__.
		/// </summary>
		public List<TELNERIO.Common.TeamDef.UnmatchTeamMember>	unmatch_members;
		 
		
		public NotifyTeamMatchResult() {}
		 
		public static readonly object[] __META__ = {
			(Byte)12, "tar_map_id", (Byte)111, (Byte)102, "unmatch_members", typeof(TELNERIO.Common.TeamDef.UnmatchTeamMember), 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Carries only an err_code.
	/// </summary>
	public class ReplyStopTeamMatch : Message
	{

		public const UInt16 __MSGID__ = 18214;
		public const UInt32 __VHASH__ = 491812792;
	
		public UInt16	err_code;
		 
		
		public ReplyStopTeamMatch() {}
		 
		public static readonly object[] __META__ = {
			(Byte)12, "err_code", 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Last of the sixteen team IDs. 18215 − 18200 + 1 = 16, which matches the class count from
	/// AutoTransferStart through here.
	/// </summary>
	public class AutoTransferEnd : Message
	{

		public const UInt16 __MSGID__ = 18215;
		public const UInt32 __VHASH__ = 2296468483;
	
		
		public AutoTransferEnd() {}
		 
		public static readonly object[] __META__ = {
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

}

namespace TELNERIO.Proto.PropertyDispatch {
	using System;
	using System.Collections.Generic;
	using PKit;
	using DataHelper;

	/// <summary>
	/// Names property slots from 0 to 61 with no gaps, 62 values in all. Each fits the UInt16
	/// pro_type of DispatchBaseData without loss.
	/// </summary>
	public class DispatchPropertyType
	{
		/// <summary>
		/// The numbering starts here at 0, and no constant in this class is named INVALID.
		/// </summary>
		public const Int32 DPT_STR = 0;
		public const Int32 DPT_AGI = 1;
		public const Int32 DPT_VIT = 2;
		public const Int32 DPT_SPI = 3;
		public const Int32 DPT_INT = 4;
		public const Int32 DPT_MAG = 5;
		public const Int32 DPT_HP = 6;
		public const Int32 DPT_HP_MAX = 7;
		public const Int32 DPT_HP_REGEN = 8;
		public const Int32 DPT_MP = 9;
		public const Int32 DPT_MP_MAX = 10;
		public const Int32 DPT_MP_REGEN = 11;
		public const Int32 DPT_POWER = 12;
		public const Int32 DPT_POWER_MAX = 13;
		public const Int32 DPT_POWER_REGEN = 14;
		public const Int32 DPT_EF = 15;
		public const Int32 DPT_EF_MAX = 16;
		public const Int32 DPT_EF_REGEN = 17;
		public const Int32 DPT_MELEE_ATTACK = 18;
		public const Int32 DPT_MAGIC_ATTACK = 19;
		public const Int32 DPT_MAGIC_CURE = 20;
		public const Int32 DPT_MAGIC_CURE_REDUCE_RATE = 21;
		public const Int32 DPT_MELEE_ARMOR = 22;
		public const Int32 DPT_MAGIC_ARMOR = 23;
		public const Int32 DPT_MELEE_ATTACK_HIT_VALUE = 24;
		public const Int32 DPT_MAGIC_ATTACK_HIT_VALUE = 25;
		public const Int32 DPT_DODGE_VALUE = 26;
		public const Int32 DPT_MELEE_CRITICAL_VALUE = 27;
		public const Int32 DPT_MAGIC_CRITICAL_VALUE = 28;
		public const Int32 DPT_CRITICAL_REDUCE_VALUE = 29;
		public const Int32 DPT_CRITICAL_DAMAGE_VALUE = 30;
		public const Int32 DPT_CRITICAL_DAMAGE_REDUCE_VALUE = 31;
		public const Int32 DPT_CHALLENGE_VALUE = 32;
		public const Int32 DPT_MOVE_SPEED = 33;
		public const Int32 DPT_ATTACK_FREQUENCY = 34;
		public const Int32 DPT_THEW_MAX = 35;
		public const Int32 DPT_VIGOUR_MAX = 36;
		public const Int32 DPT_VIM_MAX = 37;
		public const Int32 DPT_THEW = 38;
		public const Int32 DPT_VIGOUR = 39;
		public const Int32 DPT_VIM = 40;
		public const Int32 DPT_LEVEL = 41;
		public const Int32 DPT_INJURY_VALUE = 42;
		public const Int32 DPT_JUSTICE_VALUE = 43;
		public const Int32 DPT_PRE_JUSTICE_VALUE = 44;
		public const Int32 DPT_EXP = 45;
		public const Int32 DPT_FAME = 46;
		public const Int32 DPT_SOCIAL = 47;
		public const Int32 DPT_LUCKY = 48;
		public const Int32 DPT_MONEY = 49;
		public const Int32 DPT_SMONEY = 50;
		public const Int32 DPT_CONTRIBUTION = 51;
		public const Int32 DPT_CRIME_VALUE = 52;
		public const Int32 DPT_FACTION_CREDIT_VALUE = 53;
		public const Int32 DPT_FACTION_CONTRIBUTION_VALUE = 54;
		public const Int32 DPT_BIND_MONEY = 55;
		public const Int32 DPT_BIND_SMONEY = 56;
		public const Int32 DPT_LADDER_CREDIT = 57;
		public const Int32 DPT_LADDER_MAX_RANK = 58;
		public const Int32 DPT_JOB_CREDIT = 59;
		public const Int32 DPT_JOB_CONTRIBUTION = 60;
		/// <summary>
		/// Highest value. Adding a slot means taking 62 next to keep the run unbroken.
		/// </summary>
		public const Int32 DPT_LOGIN_DAY_COUNT = 61;
	}

	/// <summary>
	/// Derives from Struct, not Message, so it has no __MSGID__ and overrides only versionHash and
	/// metaData. In this document it appears only as the element type of the property lists below.
	/// </summary>
	public class DispatchBaseData : Struct
	{
		public const UInt32 __VHASH__ = 2355592294;
	
		/// <summary>
		/// UInt16 slot number. A DispatchPropertyType constant converts to it implicitly because it
		/// is a constant in range.
		/// </summary>
		public UInt16	pro_type;
		/// <summary>
		/// Signed Int32, so negative amounts are representable. Tagged like every other Int32 field
		/// here, such as sort_value.
		/// </summary>
		public Int32	pro_value;
		 
		
		public DispatchBaseData() {}
		 
		/// <summary>
		/// Two entries in field order, with no typeof because both fields are scalars.
		/// </summary>
		public static readonly object[] __META__ = {
			(Byte)12, "pro_type", (Byte)13, "pro_value", 
		};
		

		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Opens the run 17000–17005 for the six classes in this namespace.
	/// </summary>
	public class AutoTransferStart : Message
	{

		public const UInt16 __MSGID__ = 17000;
		public const UInt32 __VHASH__ = 2589779283;
	
		
		public AutoTransferStart() {}
		 
		public static readonly object[] __META__ = {
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Carries only a list of slot/value pairs, with no ID saying whose properties they are.
	/// </summary>
	public class NotifyClientUpdataProperty : Message
	{

		public const UInt16 __MSGID__ = 17001;
		public const UInt32 __VHASH__ = 126449324;
	
		/// <summary>
		/// Null until assigned. Each element pairs one pro_type with one pro_value.
		/// </summary>
		public List<DispatchBaseData>	obj_pro_data;
		 
		
		public NotifyClientUpdataProperty() {}
		 
		public static readonly object[] __META__ = {
			(Byte)111, (Byte)102, "obj_pro_data", typeof(DispatchBaseData), 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Adds a UInt64 aoi_id before the same kind of pair list.
	/// </summary>
	public class BroadcastClientUpdataProperty : Message
	{

		public const UInt16 __MSGID__ = 17002;
		public const UInt32 __VHASH__ = 4021808442;
	
		public UInt64	aoi_id;
		/// <summary>
		/// Same element type and tags as obj_pro_data. Only the field name differs.
		/// </summary>
		public List<DispatchBaseData>	pro_value_array;
		 
		
		public BroadcastClientUpdataProperty() {}
		 
		public static readonly object[] __META__ = {
			(Byte)16, "aoi_id", (Byte)111, (Byte)102, "pro_value_array", typeof(DispatchBaseData), 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Names its target by both a UInt32 account_id and a UInt64 role_id, ahead of the pair list.
	/// </summary>
	public class NotifyDPUpdataProperty : Message
	{

		public const UInt16 __MSGID__ = 17003;
		public const UInt32 __VHASH__ = 3366741667;
	
		public UInt32	account_id;
		public UInt64	role_id;
		public List<DispatchBaseData>	pro_value_array;
		 
		
		public NotifyDPUpdataProperty() {}
		 
		/// <summary>
		/// Three entries in field order: the UInt32 tag, the UInt64 tag, then the list tags with
		/// typeof(DispatchBaseData).
		/// </summary>
		public static readonly object[] __META__ = {
			(Byte)14, "account_id", (Byte)16, "role_id", (Byte)111, (Byte)102, "pro_value_array", typeof(DispatchBaseData), 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Same field layout as BroadcastClientUpdataProperty, but with its own ID and hash.
	/// </summary>
	public class NotifyAISUpdataProperty : Message
	{

		public const UInt16 __MSGID__ = 17004;
		public const UInt32 __VHASH__ = 2290973907;
	
		public UInt64	aoi_id;
		public List<DispatchBaseData>	pro_value_array;
		 
		
		public NotifyAISUpdataProperty() {}
		 
		public static readonly object[] __META__ = {
			(Byte)16, "aoi_id", (Byte)111, (Byte)102, "pro_value_array", typeof(DispatchBaseData), 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Closes 17000–17005 with the shared empty-payload hash.
	/// </summary>
	public class AutoTransferEnd : Message
	{

		public const UInt16 __MSGID__ = 17005;
		public const UInt32 __VHASH__ = 2296468483;
	
		
		public AutoTransferEnd() {}
		 
		public static readonly object[] __META__ = {
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

}

namespace TELNERIO.Proto.S2C_AccuratePush {
	using System;
	using System.Collections.Generic;
	using PKit;
	using DataHelper;

	/// <summary>
	/// Opens the run 3750–3758 for the nine classes in this namespace.
	/// </summary>
	public class AutoTransferStart : Message
	{

		public const UInt16 __MSGID__ = 3750;
		public const UInt32 __VHASH__ = 2589779283;
	
		
		public AutoTransferStart() {}
		 
		public static readonly object[] __META__ = {
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Carries a list of per-role push data described by
	/// AccuratePushDef.RoleDataForAccuratePushForClient.
	/// </summary>
	public class NotifyRoleAccuratePushData : Message
	{

		public const UInt16 __MSGID__ = 3751;
		public const UInt32 __VHASH__ = 2767161717;
	
		/// <summary>
		/// Null until assigned.
		/// </summary>
		public List<TELNERIO.Common.AccuratePushDef.RoleDataForAccuratePushForClient>	datas;
		 
		
		public NotifyRoleAccuratePushData() {}
		 
		public static readonly object[] __META__ = {
			(Byte)111, (Byte)102, "datas", typeof(TELNERIO.Common.AccuratePushDef.RoleDataForAccuratePushForClient), 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Carries only the rule_id of one rule.
	/// </summary>
	public class NotifyAccuratePushRuleInvalid : Message
	{

		public const UInt16 __MSGID__ = 3752;
		public const UInt32 __VHASH__ = 3902766046;
	
		public UInt32	rule_id;
		 
		
		public NotifyAccuratePushRuleInvalid() {}
		 
		public static readonly object[] __META__ = {
			(Byte)14, "rule_id", 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Carries a list of AccuratePushRuleForClient objects.
	/// </summary>
	public class ReplyAccuratePushRule : Message
	{

		public const UInt16 __MSGID__ = 3753;
		public const UInt32 __VHASH__ = 3858826486;
	
		public List<TELNERIO.Common.AccuratePushDef.AccuratePushRuleForClient>	rules;
		 
		
		public ReplyAccuratePushRule() {}
		 
		public static readonly object[] __META__ = {
			(Byte)111, (Byte)102, "rules", typeof(TELNERIO.Common.AccuratePushDef.AccuratePushRuleForClient), 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Pairs a UInt16 result with one nested object.
	/// </summary>
	public class NotifyAccuratePushBuyResult : Message
	{

		public const UInt16 __MSGID__ = 3754;
		public const UInt32 __VHASH__ = 1999549498;
	
		public UInt16	result;
		/// <summary>
		/// A single nested object, not a list. It stays null after construction.
		/// </summary>
		public TELNERIO.Common.AccuratePushDef.RoleDataForAccuratePush	data;
		 
		
		public NotifyAccuratePushBuyResult() {}
		 
		/// <summary>
		/// The nested object takes one tag byte plus a typeof. List fields of objects take that
		/// same byte as their second tag.
		/// </summary>
		public static readonly object[] __META__ = {
			(Byte)12, "result", (Byte)102, "data", typeof(TELNERIO.Common.AccuratePushDef.RoleDataForAccuratePush), 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	public class NotifyAccuratePushDailyReset : Message
	{

		public const UInt16 __MSGID__ = 3755;
		public const UInt32 __VHASH__ = 1750759717;
	
		/// <summary>
		/// A list of plain UInt32 values, so __META__ needs no typeof for it.
		/// </summary>
		public List<UInt32>	rule_ids;
		 
		
		public NotifyAccuratePushDailyReset() {}
		 
		/// <summary>
		/// In a list entry, the second tag byte is the one a lone field of the element type would
		/// carry. Here that is the UInt32 byte also used for rule_id, just as object lists repeat
		/// the byte used before data above.
		/// </summary>
		public static readonly object[] __META__ = {
			(Byte)111, (Byte)14, "rule_ids", 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Pairs a UInt32 rule_id with a signed Int32 sort_value.
	/// </summary>
	public class NotifyUpdateRuleSortValue : Message
	{

		public const UInt16 __MSGID__ = 3756;
		public const UInt32 __VHASH__ = 4061490588;
	
		public UInt32	rule_id;
		public Int32	sort_value;
		 
		
		public NotifyUpdateRuleSortValue() {}
		 
		public static readonly object[] __META__ = {
			(Byte)14, "rule_id", (Byte)13, "sort_value", 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Carries two UInt32 fields, rule_id and expire_time.
	/// </summary>
	public class NotifyUpdateRuleExpireTime : Message
	{

		public const UInt16 __MSGID__ = 3757;
		public const UInt32 __VHASH__ = 334369267;
	
		public UInt32	rule_id;
		public UInt32	expire_time;
		 
		
		public NotifyUpdateRuleExpireTime() {}
		 
		public static readonly object[] __META__ = {
			(Byte)14, "rule_id", (Byte)14, "expire_time", 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Last of nine IDs: 3758 − 3750 + 1 = 9, one per class from AutoTransferStart onward.
	/// </summary>
	public class AutoTransferEnd : Message
	{

		public const UInt16 __MSGID__ = 3758;
		public const UInt32 __VHASH__ = 2296468483;
	
		
		public AutoTransferEnd() {}
		 
		public static readonly object[] __META__ = {
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

}

namespace TELNERIO.Proto.S2C_BattleField {
	using System;
	using System.Collections.Generic;
	using PKit;
	using DataHelper;

	/// <summary>
	/// Every code table in this namespace starts with INVALID = 0, the default of an unset UInt16
	/// result field. This one runs from 0 to 24 with no gaps.
	/// </summary>
	public class RegisterResult
	{
		public const Int32 INVALID = 0;
		public const Int32 SUCCESS = 1;
		public const Int32 MULTI_SUCCESS = 2;
		public const Int32 MULTI_WAIT = 3;
		public const Int32 LIMIT_SINGLE = 4;
		public const Int32 LIMIT_MULTI = 5;
		public const Int32 NOT_TEAM_LEADER = 6;
		public const Int32 TEAM_MEMBER_COUNT = 7;
		public const Int32 MAX_LEVEL_LIMIT = 8;
		public const Int32 MIN_LEVEL_LIMIT = 9;
		public const Int32 ESCAPE_STATUS = 10;
		public const Int32 REPEAT = 11;
		public const Int32 ALREADY_IN_TARGET = 12;
		public const Int32 ERROR_TIME = 13;
		public const Int32 TEAM_REGISTERED = 14;
		public const Int32 DEAL_INVITE = 15;
		public const Int32 INVITE_EXPIRE = 16;
		public const Int32 OFFLINE_EXPIRE = 17;
		public const Int32 INVITE_REFUSE = 18;
		public const Int32 DISCONNECT = 19;
		public const Int32 TEAM_MEMBER_OFFLINE = 20;
		public const Int32 NO_RIGHT = 21;
		public const Int32 UNREGISTER = 22;
		public const Int32 REGISTER_NOT_EXIST = 23;
		public const Int32 BATTLE_FIELD_CLOSE = 24;
	}

	/// <summary>
	/// Four values from 0 to 3. RegisterData.register_status is a UInt16 that can hold any of them.
	/// </summary>
	public class RegisterStatus
	{
		public const Int32 INVALID = 0;
		public const Int32 WAIT_OTHER = 1;
		public const Int32 WAIT_MATCH = 2;
		public const Int32 MATCH_SUCCESS = 3;
	}

	/// <summary>
	/// Runs from 0 to 3, with 0 as INVALID.
	/// </summary>
	public class EnterResult
	{
		public const Int32 INVALID = 0;
		public const Int32 BATTLE_FIELD_NOT_EXIST = 1;
		public const Int32 BATTLE_FIELD_FULL = 2;
		public const Int32 PVP_COMBAT_STATUS = 3;
	}

	/// <summary>
	/// Holds only INVALID and one event value.
	/// </summary>
	public class PlayerEvent
	{
		public const Int32 INVALID = 0;
		public const Int32 KILL = 1;
	}

	/// <summary>
	/// Runs from 0 to 3. The name is kept exactly as declared.
	/// </summary>
	public class ChallengeRigisterResult
	{
		public const Int32 INVALID = 0;
		public const Int32 SUCCESS = 1;
		public const Int32 REPEATED = 2;
		public const Int32 CAN_NOT_REGISTER = 3;
	}

	/// <summary>
	/// Three values, 0 to 2.
	/// </summary>
	public class AppointResult
	{
		public const Int32 INVALID = 0;
		public const Int32 SUCCESS = 1;
		public const Int32 APPOINT_COUNT_LIMIT = 2;
	}

	/// <summary>
	/// Five values, 0 to 4.
	/// </summary>
	public class BanResult
	{
		public const Int32 INVALID = 0;
		public const Int32 SUCCESS = 1;
		public const Int32 BAN_COUNT_DAY_LIMIT = 2;
		public const Int32 BAN_ROLE_COUNT_LIMIT = 3;
		public const Int32 CAN_NOT_BAN_CHAMPION = 4;
	}

	/// <summary>
	/// Three values, 0 to 2.
	/// </summary>
	public class UnBanResult
	{
		public const Int32 INVALID = 0;
		public const Int32 SUCCESS = 1;
		public const Int32 TARGET_NOT_EXIST = 2;
	}

	/// <summary>
	/// Holds only INVALID = 0 and SUCCESS = 1.
	/// </summary>
	public class TakeGoldBossRewardResultCode
	{
		public const Int32 INVALID = 0;
		public const Int32 SUCCESS = 1;
	}

	/// <summary>
	/// Opens the run starting at 7700 for this namespace's messages.
	/// </summary>
	public class AutoTransferStart : Message
	{

		public const UInt16 __MSGID__ = 7700;
		public const UInt32 __VHASH__ = 2589779283;
	
		
		public AutoTransferStart() {}
		 
		public static readonly object[] __META__ = {
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Five fields, with result sitting between the bool and the string.
	/// </summary>
	public class ReplyRegister : Message
	{

		public const UInt16 __MSGID__ = 7701;
		public const UInt32 __VHASH__ = 2243663574;
	
		public UInt16	battle_field_id;
		public bool	is_multi;
		/// <summary>
		/// UInt16. A RegisterResult constant (0–24) can be assigned directly because it is a
		/// constant in range.
		/// </summary>
		public UInt16	result;
		/// <summary>
		/// Null after construction, so a reader must not assume a name is present.
		/// </summary>
		public string	team_member_name;
		public UInt32	register_time;
		 
		
		public ReplyRegister() {}
		 
		/// <summary>
		/// Entries follow the five fields in order. The bool, UInt16, string and UInt32 tags match
		/// those used elsewhere in the document.
		/// </summary>
		public static readonly object[] __META__ = {
			(Byte)12, "battle_field_id", (Byte)1, "is_multi", (Byte)12, "result", (Byte)31, "team_member_name", (Byte)14, "register_time", 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Carries the battle field ID and a UInt16 result.
	/// </summary>
	public class ReplyUnRegisterArena : Message
	{

		public const UInt16 __MSGID__ = 7702;
		public const UInt32 __VHASH__ = 661774413;
	
		public UInt16	battle_field_id;
		public UInt16	result;
		 
		
		public ReplyUnRegisterArena() {}
		 
		public static readonly object[] __META__ = {
			(Byte)12, "battle_field_id", (Byte)12, "result", 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Pairs the inviter's UInt64 role ID with a UInt16 battle field ID.
	/// </summary>
	public class RequestArenaMultiRegitserInvite : Message
	{

		public const UInt16 __MSGID__ = 7703;
		public const UInt32 __VHASH__ = 2047558820;
	
		public UInt64	invite_role_id;
		public UInt16	battle_field_id;
		 
		
		public RequestArenaMultiRegitserInvite() {}
		 
		public static readonly object[] __META__ = {
			(Byte)16, "invite_role_id", (Byte)12, "battle_field_id", 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// Same two fields and order as ReplyUnRegisterArena, under its own ID and hash.
	/// </summary>
	public class ReplyArenaMultiRegitserInviteResult : Message
	{

		public const UInt16 __MSGID__ = 7704;
		public const UInt32 __VHASH__ = 1836807922;
	
		public UInt16	battle_field_id;
		public UInt16	result;
		 
		
		public ReplyArenaMultiRegitserInviteResult() {}
		 
		public static readonly object[] __META__ = {
			(Byte)12, "battle_field_id", (Byte)12, "result", 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// ReplyRegister's fields minus is_multi.
	/// </summary>
	public class NotifyRegisterArenaResult : Message
	{

		public const UInt16 __MSGID__ = 7705;
		public const UInt32 __VHASH__ = 3073136484;
	
		public UInt16	battle_field_id;
		public UInt16	result;
		public string	team_member_name;
		public UInt32	register_time;
		 
		
		public NotifyRegisterArenaResult() {}
		 
		public static readonly object[] __META__ = {
			(Byte)12, "battle_field_id", (Byte)12, "result", (Byte)31, "team_member_name", (Byte)14, "register_time", 
		};
		

		public override UInt16 	messageID() { return __MSGID__; }
		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// A Struct, with no message ID. It reuses ReplyRegister's battle_field_id, is_multi and
	/// register_time, and replaces result with register_status.
	/// </summary>
	public class RegisterData : Struct
	{
		public const UInt32 __VHASH__ = 3265715393;
	
		public UInt16	battle_field_id;
		public bool	is_multi;
		/// <summary>
		/// Fits any RegisterStatus value (0–3). Reads 0 (INVALID) if never set.
		/// </summary>
		public UInt16	register_status;
		public UInt32	register_time;
		 
		
		public RegisterData() {}
		 
		public static readonly object[] __META__ = {
			(Byte)12, "battle_field_id", (Byte)1, "is_multi", (Byte)12, "register_status", (Byte)14, "register_time", 
		};
		

		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	/// <summary>
	/// A Struct pairing a UInt16 battle field ID with a UInt32 instance ID. It has two scalar
	/// entries in __META__ and no typeof.
	/// </summary>
	public class CanEnterBattleField : Struct
	{
		public const UInt32 __VHASH__ = 1186203762;
	
		public UInt16	battle_field_id;
		public UInt32	battle_field_inst_id;
		 
		
		public CanEnterBattleField() {}
		 
		public static readonly object[] __META__ = {
			(Byte)12, "battle_field_id", (Byte)14, "battle_field_inst_id", 
		};
		

		public override UInt32 	versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

}
