/*
 * Declares the message types of the C2SS_Common namespace as Message subclasses that hold data and
 * no logic. Each class fixes an ID in __MSGID__, a hash in __VHASH__, its public fields, and a
 * static __META__ array that repeats those fields as a byte tag followed by the field name, in
 * declaration order. The three overrides only return these constants, so every instance of a class
 * reports the same values whatever its fields hold. A field added to a class is not reported by
 * metaData() unless a matching tag and name are also added to __META__.
 */
using System;
using PKit;
using TELNERIO.Proto;
using TELNERIO.Common.FamilyDef;
using TELNERIO.Common.InstMapDef;
using TELNERIO.Common.MailDef;

namespace TELNERIO.Proto.C2SS_Common
{
	public class NotifyAnswerBuildFamily : Message
	{
#region constants and variables

		/// <summary>
		/// IDs in this file start here at 3078 and rise by one per class, in declaration order, up
		/// to 3099 in AutoTransferEnd.
		/// </summary>
		public const ushort __MSGID__ = 3078;
		/// <summary>
		/// A literal returned by versionHash(); nothing in this class computes it from the fields
		/// or checks it.
		/// </summary>
		public const uint __VHASH__ = 2182843301;

		public System.UInt16 family_member_type;                   // 成员类型
		public System.UInt16 party_id;                   // 婚宴ID
		public System.UInt64 host_role_id;                   // 主家角色ID
		public System.Boolean is_agree;                   // 是否同意

#endregion

		/// <summary>
		/// The empty constructor leaves every field at its default: 0 for the three numbers and
		/// false for is_agree.
		/// </summary>
		public NotifyAnswerBuildFamily() {}

		/// <summary>
		/// Across these files each tag always sits with one field type: 12 precedes every UInt16
		/// field, 16 every UInt64 and 1 every Boolean. Here the four entries follow the field order
		/// above.
		/// </summary>
		public static readonly object[] __META__ = new object[] { 
			(byte)12, "family_member_type", (byte)12, "party_id", (byte)16, "host_role_id", (byte)1, "is_agree"
		};

		/// <summary>
		/// Returns the class constant rather than anything taken from the instance, so every
		/// NotifyAnswerBuildFamily gives the same value.
		/// </summary>
		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		/// <summary>
		/// Returns the shared static array itself; readonly fixes only the reference, so every
		/// instance and every caller get the same array object.
		/// </summary>
		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestQuitFamily : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3079;
		public const uint __VHASH__ = 4207235954;

		public System.UInt16 family_member_type;                   // 成员类型
		/// <summary>
		/// Defaults to false, so an instance whose flag is never set carries the non-forced case.
		/// </summary>
		public System.Boolean is_force_quit;                   // 是否强制"退出/删除"

#endregion

		public RequestQuitFamily() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "family_member_type", (byte)1, "is_force_quit"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	/// <summary>
	/// RequestCancelQuitFamily, RequestCallFamilyMember, RequestFamilyMemberList and
	/// RequestTakeFamilyGift share one layout, a single family_member_type field tagged 12. Only
	/// their class, __MSGID__ and __VHASH__ set them apart.
	/// </summary>
	public class RequestCancelQuitFamily : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3080;
		/// <summary>
		/// Differs from the hashes of the three other classes with the same single field, so this
		/// value does not follow from the field list alone.
		/// </summary>
		public const uint __VHASH__ = 1227905863;

		public System.UInt16 family_member_type;                   // 成员类型

#endregion

		public RequestCancelQuitFamily() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "family_member_type"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestInviteJoinFamily : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3081;
		public const uint __VHASH__ = 3833157980;

		public System.UInt16 family_member_type;                   // 成员类型
		public System.UInt64 tar_role_id;                   // 对方的RoleId
		/// <summary>
		/// A String, tagged 31 in __META__; it is null until assigned, unlike the numeric fields,
		/// which start at 0.
		/// </summary>
		public System.String tar_role_name;                    // 对方的角色名称

#endregion

		public RequestInviteJoinFamily() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "family_member_type", (byte)16, "tar_role_id", (byte)31, "tar_role_name"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	/// <summary>
	/// Same entries as NotifyAnswerBuildFamily minus party_id: member type, then host_role_id, then
	/// is_agree.
	/// </summary>
	public class NotifyAnswerJoinFamily : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3082;
		public const uint __VHASH__ = 2618068071;

		public System.UInt16 family_member_type;                   // 成员类型
		public System.UInt64 host_role_id;                   // 发送者的角色ID
		public System.Boolean is_agree;                   // 是否同意

#endregion

		public NotifyAnswerJoinFamily() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "family_member_type", (byte)16, "host_role_id", (byte)1, "is_agree"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestCallFamilyMember : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3083;
		public const uint __VHASH__ = 2517383311;

		public System.UInt16 family_member_type;                   // 成员类型

#endregion

		public RequestCallFamilyMember() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "family_member_type"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	/// <summary>
	/// Layout identical to NotifyAnswerJoinFamily, with the same three fields in the same order,
	/// under ID 3084 and its own hash.
	/// </summary>
	public class NotifyAnswerCallFamilyMember : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3084;
		public const uint __VHASH__ = 1856320781;

		public System.UInt16 family_member_type;                   // 成员类型
		public System.UInt64 host_role_id;                   // 呼唤者的角色Id
		public System.Boolean is_agree;                   // 是否同意

#endregion

		public NotifyAnswerCallFamilyMember() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "family_member_type", (byte)16, "host_role_id", (byte)1, "is_agree"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestFamilyMemberList : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3085;
		public const uint __VHASH__ = 2979161798;

		public System.UInt16 family_member_type;                   // 成员类型

#endregion

		public RequestFamilyMemberList() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "family_member_type"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestTakeFamilyGift : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3086;
		public const uint __VHASH__ = 3801414195;

		public System.UInt16 family_member_type;                   // 成员类型

#endregion

		public RequestTakeFamilyGift() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "family_member_type"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestHandleSeal : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3087;
		public const uint __VHASH__ = 2195212970;

		/// <summary>
		/// op_type and op_param are raw UInt16 values. The enum names in their comments are not
		/// applied in this class, so any value from 0 to 65535 can be stored.
		/// </summary>
		public System.UInt16 op_type;                   // EHandleSealType
		public System.UInt16 op_param;                   // EHandleSealParam

#endregion

		public RequestHandleSeal() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "op_type", (byte)12, "op_param"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestEnterDailyMap : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3088;
		public const uint __VHASH__ = 2037941195;

		public System.UInt16 daily_id;                   // 活动Id

#endregion

		public RequestEnterDailyMap() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "daily_id"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestNpcDamageList : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3089;
		public const uint __VHASH__ = 1222281770;

		/// <summary>
		/// A UInt64, so its tag is 16, like the role IDs above, rather than the 12 used for the
		/// UInt16 fields.
		/// </summary>
		public System.UInt64 npc_aoi_id;                   // NPC的AOIID

#endregion

		public RequestNpcDamageList() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)16, "npc_aoi_id"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestHandleRing : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3090;
		public const uint __VHASH__ = 2242088230;

		/// <summary>
		/// Stored as a plain UInt16; no conversion to or from EHandleRingOpType happens in this
		/// class.
		/// </summary>
		public System.UInt16 op_type;                   // EHandleRingOpType

#endregion

		public RequestHandleRing() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "op_type"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	/// <summary>
	/// No fields: __META__ is empty, so an instance conveys only its type and the ID and hash its
	/// overrides return. The same holds for the other empty classes below.
	/// </summary>
	public class RequestEnterLightMountain : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3091;
		public const uint __VHASH__ = 2937878091;

#endregion

		public RequestEnterLightMountain() {}

		public static readonly object[] __META__ = new object[] { 
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestBuyEnterEvilMapCount : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3092;
		public const uint __VHASH__ = 386538190;

#endregion

		public RequestBuyEnterEvilMapCount() {}

		public static readonly object[] __META__ = new object[] { 
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestBuyEnterBloodMapCount : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3093;
		public const uint __VHASH__ = 964210604;

#endregion

		public RequestBuyEnterBloodMapCount() {}

		public static readonly object[] __META__ = new object[] { 
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestTakeAwardMaterialLeft : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3094;
		public const uint __VHASH__ = 1019952730;

		/// <summary>
		/// material_id and is_cost_money have no comments of their own. They are a UInt16 tagged 12
		/// and a Boolean tagged 1, and is_cost_money is false unless set.
		/// </summary>
		public System.UInt16 material_id;
		public System.Boolean is_cost_money;

#endregion

		public RequestTakeAwardMaterialLeft() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)12, "material_id", (byte)1, "is_cost_money"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestTakeFactionGift : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3095;
		public const uint __VHASH__ = 3275103677;

#endregion

		public RequestTakeFactionGift() {}

		public static readonly object[] __META__ = new object[] { 
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestCallTeamMember : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3096;
		public const uint __VHASH__ = 3142982821;

#endregion

		public RequestCallTeamMember() {}

		public static readonly object[] __META__ = new object[] { 
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class NotifyAnswerCallTeamMember : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3097;
		public const uint __VHASH__ = 1266787599;

		/// <summary>
		/// Same as NotifyAnswerCallFamilyMember without family_member_type, so __META__ here starts
		/// with the 16-tagged host_role_id.
		/// </summary>
		public System.UInt64 host_role_id;                   // 呼唤者的角色Id
		public System.Boolean is_agree;                   // 是否同意

#endregion

		public NotifyAnswerCallTeamMember() {}

		public static readonly object[] __META__ = new object[] { 
			(byte)16, "host_role_id", (byte)1, "is_agree"
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	public class RequestTransferFeast : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3098;
		public const uint __VHASH__ = 114385686;

#endregion

		public RequestTransferFeast() {}

		public static readonly object[] __META__ = new object[] { 
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	/// <summary>
	/// Closes the ID run at 3099. The classes named AutoTransferEnd in the other namespaces shown
	/// return the same hash, 2296468483, but each has its own ID.
	/// </summary>
	public class AutoTransferEnd : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 3099;
		public const uint __VHASH__ = 2296468483;

#endregion

		public AutoTransferEnd() {}

		public static readonly object[] __META__ = new object[] { 
		};

		public override ushort messageID() {
			return __MSGID__;
		}

		public override uint versionHash() {
			return __VHASH__;
		}

		public override object[] metaData() {
			return __META__;
		}


	}

	// End of message C2SS_Common
}
