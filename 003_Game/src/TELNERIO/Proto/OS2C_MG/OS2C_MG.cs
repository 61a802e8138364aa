/*
 * Defines the payload classes for fifty messages with IDs 32073 through 32122, one per class in
 * declaration order, plus two PKit.Struct record types that appear in this file only as list
 * elements. The classes hold no logic beyond three overrides. messageID() returns the class's
 * fixed ID, versionHash() returns its __VHASH__ constant, and metaData() returns a static __META__
 * array that names every public field as a string with a type tag. A caller builds an instance
 * with the empty constructor and assigns the public fields directly. Because each field name is
 * repeated as a string in __META__, renaming, adding or reordering a field needs the same change
 * in that class's array.
 */
namespace TELNERIO.Proto.OS2C_MG {
		/// <summary>
		/// Pairs one role's 64-bit id and name with a nested MGMemberChangeAuthorityData object.
		/// Nothing in this class creates that object, so a sender must assign data itself.
		/// </summary>
		public class NotifyModAuthority: PKit.Message {
			public const ushort __MSGID__ = 32073;
			/// <summary>
			/// Constant returned by versionHash(). Each class in this file has its own value, and
			/// this one is used nowhere else in the class.
			/// </summary>
			public const uint __VHASH__ = 3188195208u;
			 public ulong role_id;
			 public string name;
			 public TELNERIO.Common.MediumGuildDef.MGMemberChangeAuthorityData data;

			 /// <summary>
			 /// The empty constructor leaves every field at its C# default until the caller sets
			 /// it: 0 for numbers, false for bool, and null for strings, lists and nested objects.
			 /// The same holds for every constructor in the file.
			 /// </summary>
			 public NotifyModAuthority()
			{
			}

			/// <summary>
			/// Entries follow field declaration order, a tag byte and then a name. Across this file
			/// each tag always sits beside one C# field type: 16 with ulong, 31 with string, 12
			/// with ushort, 13 with int, 11 with short, 14 with uint and 1 with bool. Tag 102 marks
			/// a class-typed field and is followed by that field's Type after the name, so this
			/// array has 7 elements for 3 fields.
			/// </summary>
			public static readonly object[] __META__ = new object[]{(byte)16,"role_id",(byte)31,"name",(byte)102,"data", typeof(TELNERIO.Common.MediumGuildDef.MGMemberChangeAuthorityData)};

			/// <summary>
			/// Returns the literal 32073 rather than __MSGID__. The two repeat each other, so
			/// changing either one alone makes them disagree. The same pattern is used in every
			/// message class below.
			/// </summary>
			public override ushort messageID() {
				return 32073;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			/// <summary>
			/// Returns the one static readonly array shared by all instances of the class. Writing
			/// into its elements would change the metadata for every instance, not just this one.
			/// </summary>
			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Carries a ushort level, so its range is 0 to 65535, along with the role id and name it
		/// concerns. Its metadata lists the fields in the same order they are declared.
		/// </summary>
		public class NotifyLevelUpScale: PKit.Message {
			public const ushort __MSGID__ = 32074;
			public const uint __VHASH__ = 399964081u;
			 public ushort scale_level;
			 public ulong role_id;
			 public string role_name;

			 public NotifyLevelUpScale()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)12,"scale_level",(byte)16,"role_id",(byte)31,"role_name"};

			public override ushort messageID() {
				return 32074;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// donation_gain_value and the three gain_ fields are signed int, so a value below zero can
		/// be carried as it is. donation_type and donation_for_tech_id are ushort, capped at 65535.
		/// </summary>
		public class NotifyDonation: PKit.Message {
			public const ushort __MSGID__ = 32075;
			public const uint __VHASH__ = 2911363020u;
			 public ushort donation_type;
			 public ushort donation_for_tech_id;
			 public int donation_gain_value;
			 public ulong member_id;
			 public string member_name;
			 public int gain_contribution;
			 public int gain_credit;
			 public int gain_exp;

			 public NotifyDonation()
			{
			}

			/// <summary>
			/// Eight tag/name pairs for eight fields. None of them is nested, so no Type entries
			/// appear and the array has 16 elements.
			/// </summary>
			public static readonly object[] __META__ = new object[]{(byte)12,"donation_type",(byte)12,"donation_for_tech_id",(byte)13,"donation_gain_value",(byte)16,"member_id",(byte)31,"member_name",(byte)13,"gain_contribution",(byte)13,"gain_credit",(byte)13,"gain_exp"};

			public override ushort messageID() {
				return 32075;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// tech_list is null after construction, so a sender must assign a List before adding
		/// entries. An empty list and a null field are different values here.
		/// </summary>
		public class ReplyTechList: PKit.Message {
			public const ushort __MSGID__ = 32076;
			public const uint __VHASH__ = 2952686219u;
			 public System.Collections.Generic.List<TELNERIO.Common.MediumGuildDef.MGTechInfo> tech_list;

			 public ReplyTechList()
			{
			}

			/// <summary>
			/// A list field takes four entries: the 111 prefix, the element tag 102, the field name
			/// and the element class. A one-field list message therefore has a four-element array.
			/// </summary>
			public static readonly object[] __META__ = new object[]{(byte)111,(byte)102,"tech_list", typeof(TELNERIO.Common.MediumGuildDef.MGTechInfo)};

			public override ushort messageID() {
				return 32076;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Reports one tech's id, level and experience next to five group-wide totals, all in a
		/// single message. Every int field is signed, and the two ushort fields are capped at
		/// 65535.
		/// </summary>
		public class NotifyTechLevelUp: PKit.Message {
			public const ushort __MSGID__ = 32077;
			public const uint __VHASH__ = 1175656434u;
			 public ushort tech_id;
			 public ushort tech_level;
			 public int tech_exp;
			 public int mg_tech_exp;
			 public int mg_fund;
			 public int mg_wood;
			 public int mg_mine;
			 public int mg_jade;

			 public NotifyTechLevelUp()
			{
			}

			/// <summary>
			/// Eight flat fields give 16 entries: two ushort tags (12) followed by six int tags
			/// (13).
			/// </summary>
			public static readonly object[] __META__ = new object[]{(byte)12,"tech_id",(byte)12,"tech_level",(byte)13,"tech_exp",(byte)13,"mg_tech_exp",(byte)13,"mg_fund",(byte)13,"mg_wood",(byte)13,"mg_mine",(byte)13,"mg_jade"};

			public override ushort messageID() {
				return 32077;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Wraps exactly one MGTechEffectSumData-free nested object of type MGTechEffectData. Its
		/// metadata is one 102 entry followed by the Type, three elements in all.
		/// </summary>
		public class NotifyMGTechEffectSumData: PKit.Message {
			public const ushort __MSGID__ = 32078;
			public const uint __VHASH__ = 4055668129u;
			 public TELNERIO.Common.MediumGuildDef.MGTechEffectData data;

			 public NotifyMGTechEffectSumData()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)102,"data", typeof(TELNERIO.Common.MediumGuildDef.MGTechEffectData)};

			public override ushort messageID() {
				return 32078;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// One signed int and nothing else. NotifyChangeTechExp, NotifyChangeWood,
		/// NotifyChangeMine, NotifyChangeJade and NotifyChangeMGCombatValue share this exact shape:
		/// a single int with tag 13. Only the message ID, the hash and the field name tell them
		/// apart.
		/// </summary>
		public class NotifyChangeFund: PKit.Message {
			public const ushort __MSGID__ = 32079;
			public const uint __VHASH__ = 1898163040u;
			 public int fund;

			 public NotifyChangeFund()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)13,"fund"};

			public override ushort messageID() {
				return 32079;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Same single-int layout as NotifyChangeFund, under ID 32080 and with the field name
		/// tech_exp.
		/// </summary>
		public class NotifyChangeTechExp: PKit.Message {
			public const ushort __MSGID__ = 32080;
			public const uint __VHASH__ = 3189352794u;
			 public int tech_exp;

			 public NotifyChangeTechExp()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)13,"tech_exp"};

			public override ushort messageID() {
				return 32080;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Derives from PKit.Struct, not PKit.Message, so it has no messageID() override and no
		/// __MSGID__. It only serves as the element type of NotifyAllMemberMGCreditData.datum.
		/// </summary>
		public class MemberMGCreditData: PKit.Struct {
			public const uint __VHASH__ = 2940726150u;
			 public ulong role_id;
			 public int mg_credit_value;

			 public MemberMGCreditData()
			{
			}

			/// <summary>
			/// Two flat fields, ulong then int, so the array has 4 elements and no Type entry.
			/// </summary>
			public static readonly object[] __META__ = new object[]{(byte)16,"role_id",(byte)13,"mg_credit_value"};

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// datum holds one MemberMGCreditData per entry. Nothing here stops two entries from having
		/// the same role_id, and the list is null until assigned.
		/// </summary>
		public class NotifyAllMemberMGCreditData: PKit.Message {
			public const ushort __MSGID__ = 32081;
			public const uint __VHASH__ = 1089600183u;
			 public System.Collections.Generic.List<MemberMGCreditData> datum;

			 public NotifyAllMemberMGCreditData()
			{
			}

			/// <summary>
			/// Element type is MemberMGCreditData, declared in this file, so typeof names it
			/// without a namespace prefix.
			/// </summary>
			public static readonly object[] __META__ = new object[]{(byte)111,(byte)102,"datum", typeof(MemberMGCreditData)};

			public override ushort messageID() {
				return 32081;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// A PKit.Struct record with no message ID, used only as the element type of
		/// NotifyTitleLevelChangedMemberList.datum. title_level is a ushort, capped at 65535.
		/// </summary>
		public class MemberMGTitleLevelData: PKit.Struct {
			public const uint __VHASH__ = 3120426348u;
			 public ulong role_id;
			 public ushort title_level;

			 public MemberMGTitleLevelData()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)16,"role_id",(byte)12,"title_level"};

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Same list-of-struct layout as NotifyAllMemberMGCreditData, with MemberMGTitleLevelData
		/// as the element and ID 32082.
		/// </summary>
		public class NotifyTitleLevelChangedMemberList: PKit.Message {
			public const ushort __MSGID__ = 32082;
			public const uint __VHASH__ = 3156545059u;
			 public System.Collections.Generic.List<MemberMGTitleLevelData> datum;

			 public NotifyTitleLevelChangedMemberList()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)111,(byte)102,"datum", typeof(MemberMGTitleLevelData)};

			public override ushort messageID() {
				return 32082;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// faction_level is the only short in the file, so it can go below zero, from -32768 to
		/// 32767. Tag 11 appears nowhere else.
		/// </summary>
		public class NotifyFactionLevelChange: PKit.Message {
			public const ushort __MSGID__ = 32083;
			public const uint __VHASH__ = 3838177674u;
			 public short faction_level;

			 public NotifyFactionLevelChange()
			{
			}

			/// <summary>
			/// Because faction_level is a short, its tag is 11 rather than the 12 used for every
			/// ushort in the file.
			/// </summary>
			public static readonly object[] __META__ = new object[]{(byte)11,"faction_level"};

			public override ushort messageID() {
				return 32083;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// ReplyMGFriend, NotifyMGFriendApplication and ReplyMGEnemy declare identical fields and
		/// identical __META__ contents. They differ only in message ID (32084, 32085, 32086) and
		/// hash, so handling code can tell them apart only by type or ID.
		/// </summary>
		public class ReplyMGFriend: PKit.Message {
			public const ushort __MSGID__ = 32084;
			public const uint __VHASH__ = 3714484441u;
			 public TELNERIO.Common.MediumGuildDef.MGRelationData tar_mg_data;
			 public bool is_cancel;

			 public ReplyMGFriend()
			{
			}

			/// <summary>
			/// A nested object followed by a flat bool makes five elements: 102, the name and the
			/// Type, then 1 and the name.
			/// </summary>
			public static readonly object[] __META__ = new object[]{(byte)102,"tar_mg_data", typeof(TELNERIO.Common.MediumGuildDef.MGRelationData),(byte)1,"is_cancel"};

			public override ushort messageID() {
				return 32084;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Same layout as ReplyMGFriend, with a nested relation record and an is_cancel flag, sent
		/// under ID 32085.
		/// </summary>
		public class NotifyMGFriendApplication: PKit.Message {
			public const ushort __MSGID__ = 32085;
			public const uint __VHASH__ = 1323275279u;
			 public TELNERIO.Common.MediumGuildDef.MGRelationData tar_mg_data;
			 public bool is_cancel;

			 public NotifyMGFriendApplication()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)102,"tar_mg_data", typeof(TELNERIO.Common.MediumGuildDef.MGRelationData),(byte)1,"is_cancel"};

			public override ushort messageID() {
				return 32085;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Same layout as ReplyMGFriend, sent under ID 32086.
		/// </summary>
		public class ReplyMGEnemy: PKit.Message {
			public const ushort __MSGID__ = 32086;
			public const uint __VHASH__ = 941196598u;
			 public TELNERIO.Common.MediumGuildDef.MGRelationData tar_mg_data;
			 public bool is_cancel;

			 public ReplyMGEnemy()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)102,"tar_mg_data", typeof(TELNERIO.Common.MediumGuildDef.MGRelationData),(byte)1,"is_cancel"};

			public override ushort messageID() {
				return 32086;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Identifies the other group by 64-bit id and name. relation_type is a plain ushort, and
		/// no values for it are defined in this file.
		/// </summary>
		public class NotifyMGRelationChange: PKit.Message {
			public const ushort __MSGID__ = 32087;
			public const uint __VHASH__ = 1613287009u;
			 public ulong tar_mg_id;
			 public string tar_mg_name;
			 public ushort relation_type;

			 public NotifyMGRelationChange()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)16,"tar_mg_id",(byte)31,"tar_mg_name",(byte)12,"relation_type"};

			public override ushort messageID() {
				return 32087;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Carries only the other group's id and name, with no flag, unlike ReplyMGFriend.
		/// </summary>
		public class ReplyDelMGFriend: PKit.Message {
			public const ushort __MSGID__ = 32088;
			public const uint __VHASH__ = 961930036u;
			 public ulong tar_mg_id;
			 public string tar_mg_name;

			 public ReplyDelMGFriend()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)16,"tar_mg_id",(byte)31,"tar_mg_name"};

			public override ushort messageID() {
				return 32088;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Same id and name pair as ReplyDelMGFriend plus an is_agree bool. That bool is false
		/// after construction unless a sender sets it.
		/// </summary>
		public class ReplyMGFriendAnswer: PKit.Message {
			public const ushort __MSGID__ = 32089;
			public const uint __VHASH__ = 795427799u;
			 public ulong tar_mg_id;
			 public string tar_mg_name;
			 public bool is_agree;

			 public ReplyMGFriendAnswer()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)16,"tar_mg_id",(byte)31,"tar_mg_name",(byte)1,"is_agree"};

			public override ushort messageID() {
				return 32089;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Four independent lists of the same element type, each null until assigned. Nothing here
		/// keeps one relation record out of more than one list.
		/// </summary>
		public class ReplyMGRelationDataList: PKit.Message {
			public const ushort __MSGID__ = 32090;
			public const uint __VHASH__ = 3558795329u;
			 public System.Collections.Generic.List<TELNERIO.Common.MediumGuildDef.MGRelationData> friend_list;
			 public System.Collections.Generic.List<TELNERIO.Common.MediumGuildDef.MGRelationData> enemy_list;
			 public System.Collections.Generic.List<TELNERIO.Common.MediumGuildDef.MGRelationData> application_list;
			 public System.Collections.Generic.List<TELNERIO.Common.MediumGuildDef.MGRelationData> be_application_list;

			 public ReplyMGRelationDataList()
			{
			}

			/// <summary>
			/// Four list fields at four entries each gives 16 elements, all with tag 111, element
			/// tag 102 and the MGRelationData Type.
			/// </summary>
			public static readonly object[] __META__ = new object[]{(byte)111,(byte)102,"friend_list", typeof(TELNERIO.Common.MediumGuildDef.MGRelationData),(byte)111,(byte)102,"enemy_list", typeof(TELNERIO.Common.MediumGuildDef.MGRelationData),(byte)111,(byte)102,"application_list", typeof(TELNERIO.Common.MediumGuildDef.MGRelationData),(byte)111,(byte)102,"be_application_list", typeof(TELNERIO.Common.MediumGuildDef.MGRelationData)};

			public override ushort messageID() {
				return 32090;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Has no fields, so __META__ is an empty array. The message ID and the hash alone carry
		/// this event.
		/// </summary>
		public class NotifyBuyManorSuccess: PKit.Message {
			public const ushort __MSGID__ = 32091;
			public const uint __VHASH__ = 703191939u;

			 public NotifyBuyManorSuccess()
			{
			}

			public static readonly object[] __META__ = new object[]{};

			public override ushort messageID() {
				return 32091;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Two ushort selectors followed by six string parameters. Any parameter a sender leaves
		/// unset stays null, and the class does not link event_type to how many parameters are
		/// filled.
		/// </summary>
		public class NotifyManorNpcEvent: PKit.Message {
			public const ushort __MSGID__ = 32092;
			public const uint __VHASH__ = 3950708466u;
			 public ushort position_id;
			 public ushort event_type;
			 public string param1;
			 public string param2;
			 public string param3;
			 public string param4;
			 public string param5;
			 public string param6;

			 public NotifyManorNpcEvent()
			{
			}

			/// <summary>
			/// Eight flat entries: two ushort tags, then six string tags (31), 16 elements in all.
			/// </summary>
			public static readonly object[] __META__ = new object[]{(byte)12,"position_id",(byte)12,"event_type",(byte)31,"param1",(byte)31,"param2",(byte)31,"param3",(byte)31,"param4",(byte)31,"param5",(byte)31,"param6"};

			public override ushort messageID() {
				return 32092;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// has_manor and mg_manor_data are set separately. After construction has_manor is false
		/// and mg_manor_data is null, and nothing in this class keeps the two consistent.
		/// </summary>
		public class ReplyManorInfo: PKit.Message {
			public const ushort __MSGID__ = 32093;
			public const uint __VHASH__ = 3616894950u;
			 public bool has_manor;
			 public TELNERIO.Common.MediumGuildDef.MGManorData mg_manor_data;
			 public ushort root_tech_level;

			 public ReplyManorInfo()
			{
			}

			/// <summary>
			/// Mixes flat and nested fields in declaration order: bool, nested object with its
			/// Type, then ushort, for 7 elements.
			/// </summary>
			public static readonly object[] __META__ = new object[]{(byte)1,"has_manor",(byte)102,"mg_manor_data", typeof(TELNERIO.Common.MediumGuildDef.MGManorData),(byte)12,"root_tech_level"};

			public override ushort messageID() {
				return 32093;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Carries only the new name string. It stays null after construction unless a sender
		/// assigns it.
		/// </summary>
		public class NotifyMGRename: PKit.Message {
			public const ushort __MSGID__ = 32094;
			public const uint __VHASH__ = 247529261u;
			 public string new_mg_name;

			 public NotifyMGRename()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)31,"new_mg_name"};

			public override ushort messageID() {
				return 32094;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// The list element is MGIDAndName from the common definitions namespace, so its Type is
		/// named in full.
		/// </summary>
		public class ReplyCheckMG: PKit.Message {
			public const ushort __MSGID__ = 32095;
			public const uint __VHASH__ = 3844675938u;
			 public System.Collections.Generic.List<TELNERIO.Common.MediumGuildDef.MGIDAndName> target_mg_list;

			 public ReplyCheckMG()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)111,(byte)102,"target_mg_list", typeof(TELNERIO.Common.MediumGuildDef.MGIDAndName)};

			public override ushort messageID() {
				return 32095;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Carries a role's id together with the id and name of its group, all set by the sender.
		/// The class itself makes no lookup.
		/// </summary>
		public class ReplyRoleMGName: PKit.Message {
			public const ushort __MSGID__ = 32096;
			public const uint __VHASH__ = 339555882u;
			 public ulong target_role_id;
			 public ulong target_mg_id;
			 public string target_mg_name;

			 public ReplyRoleMGName()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)16,"target_role_id",(byte)16,"target_mg_id",(byte)31,"target_mg_name"};

			public override ushort messageID() {
				return 32096;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// A single list of MediumGuildActivityData, following the same four-entry list metadata as
		/// the other list replies.
		/// </summary>
		public class ReplyMGActivityList: PKit.Message {
			public const ushort __MSGID__ = 32097;
			public const uint __VHASH__ = 701989307u;
			 public System.Collections.Generic.List<TELNERIO.Common.MediumGuildDef.MediumGuildActivityData> mg_activity_list;

			 public ReplyMGActivityList()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)111,(byte)102,"mg_activity_list", typeof(TELNERIO.Common.MediumGuildDef.MediumGuildActivityData)};

			public override ushort messageID() {
				return 32097;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Another field-less message like NotifyBuyManorSuccess, with an empty __META__ array and
		/// ID 32098.
		/// </summary>
		public class NotifyWeeklyReset: PKit.Message {
			public const ushort __MSGID__ = 32098;
			public const uint __VHASH__ = 3966037688u;

			 public NotifyWeeklyReset()
			{
			}

			public static readonly object[] __META__ = new object[]{};

			public override ushort messageID() {
				return 32098;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// ActivityID is PascalCase, unlike the snake_case fields elsewhere. The metadata string
		/// must keep that exact spelling to match, and NotifyMGActivityStop names its field
		/// activity_id instead.
		/// </summary>
		public class NotifyMGActivityActivate: PKit.Message {
			public const ushort __MSGID__ = 32099;
			public const uint __VHASH__ = 1881651873u;
			 public ushort ActivityID;

			 public NotifyMGActivityActivate()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)12,"ActivityID"};

			public override ushort messageID() {
				return 32099;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// started_count is a ushort, so it tops out at 65535. is_start and role_name travel with
		/// it in the same message.
		/// </summary>
		public class NotifyMGActivityStart: PKit.Message {
			public const ushort __MSGID__ = 32100;
			public const uint __VHASH__ = 3932424026u;
			 public ushort ActivityID;
			 public bool is_start;
			 public ushort started_count;
			 public string role_name;

			 public NotifyMGActivityStart()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)12,"ActivityID",(byte)1,"is_start",(byte)12,"started_count",(byte)31,"role_name"};

			public override ushort messageID() {
				return 32100;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Same ActivityID and started_count pair as NotifyMGActivityStart, without the flag or the
		/// name.
		/// </summary>
		public class NotifyMGActivityStateChange: PKit.Message {
			public const ushort __MSGID__ = 32101;
			public const uint __VHASH__ = 3976848342u;
			 public ushort ActivityID;
			 public ushort started_count;

			 public NotifyMGActivityStateChange()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)12,"ActivityID",(byte)12,"started_count"};

			public override ushort messageID() {
				return 32101;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// A single bool, carried with tag 1 and false after construction.
		/// </summary>
		public class NotifyMGSetAutoPassJoinApp: PKit.Message {
			public const ushort __MSGID__ = 32102;
			public const uint __VHASH__ = 547957673u;
			 public bool is_set;

			 public NotifyMGSetAutoPassJoinApp()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)1,"is_set"};

			public override ushort messageID() {
				return 32102;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Holds two id/name pairs, tar_ for the target role and op_ for the operator, plus a
		/// ushort level and an is_up flag. A sender fills both pairs separately.
		/// </summary>
		public class NotifySetOfficer: PKit.Message {
			public const ushort __MSGID__ = 32103;
			public const uint __VHASH__ = 1688787003u;
			 public ulong tar_role_id;
			 public string tar_name;
			 public ulong op_role_id;
			 public string op_name;
			 public ushort title_level;
			 public bool is_up;

			 public NotifySetOfficer()
			{
			}

			/// <summary>
			/// Six flat fields give 12 elements, in the order target, operator, level, flag.
			/// </summary>
			public static readonly object[] __META__ = new object[]{(byte)16,"tar_role_id",(byte)31,"tar_name",(byte)16,"op_role_id",(byte)31,"op_name",(byte)12,"title_level",(byte)1,"is_up"};

			public override ushort messageID() {
				return 32103;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Three score/kill pairs, for this group, the target group and the receiver. All are
		/// signed int, with one ushort domain id and the target's id and name.
		/// </summary>
		public class ReplyViewMGWarData: PKit.Message {
			public const ushort __MSGID__ = 32104;
			public const uint __VHASH__ = 3455741545u;
			 public ushort domain_id;
			 public int mg_score;
			 public int mg_kill;
			 public ulong tar_mg_id;
			 public string tar_mg_name;
			 public int tar_mg_score;
			 public int tar_mg_kill;
			 public int your_score;
			 public int your_kill;

			 public ReplyViewMGWarData()
			{
			}

			/// <summary>
			/// Nine flat fields give 18 elements, none nested.
			/// </summary>
			public static readonly object[] __META__ = new object[]{(byte)12,"domain_id",(byte)13,"mg_score",(byte)13,"mg_kill",(byte)16,"tar_mg_id",(byte)31,"tar_mg_name",(byte)13,"tar_mg_score",(byte)13,"tar_mg_kill",(byte)13,"your_score",(byte)13,"your_kill"};

			public override ushort messageID() {
				return 32104;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Single-value update of your_score for one domain. NotifyYourMGWarKill has the same shape
		/// with your_kill.
		/// </summary>
		public class NotifyYourMGWarScore: PKit.Message {
			public const ushort __MSGID__ = 32105;
			public const uint __VHASH__ = 1372083125u;
			 public ushort domain_id;
			 public int your_score;

			 public NotifyYourMGWarScore()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)12,"domain_id",(byte)13,"your_score"};

			public override ushort messageID() {
				return 32105;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Same ushort-plus-int layout as NotifyYourMGWarScore, under ID 32106.
		/// </summary>
		public class NotifyYourMGWarKill: PKit.Message {
			public const ushort __MSGID__ = 32106;
			public const uint __VHASH__ = 3831148960u;
			 public ushort domain_id;
			 public int your_kill;

			 public NotifyYourMGWarKill()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)12,"domain_id",(byte)13,"your_kill"};

			public override ushort messageID() {
				return 32106;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// A list of DomainProfileData, null until a sender assigns it.
		/// </summary>
		public class ReplyDomainList: PKit.Message {
			public const ushort __MSGID__ = 32107;
			public const uint __VHASH__ = 3952074431u;
			 public System.Collections.Generic.List<TELNERIO.Common.MediumGuildDef.DomainProfileData> domains;

			 public ReplyDomainList()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)111,(byte)102,"domains", typeof(TELNERIO.Common.MediumGuildDef.DomainProfileData)};

			public override ushort messageID() {
				return 32107;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// domain_id is sent next to domain_detail_data as its own field, and this class does not
		/// check that the two agree.
		/// </summary>
		public class ReplyDomainInfo: PKit.Message {
			public const ushort __MSGID__ = 32108;
			public const uint __VHASH__ = 982662486u;
			 public ushort domain_id;
			 public TELNERIO.Common.MediumGuildDef.DomainDetailData domain_detail_data;

			 public ReplyDomainInfo()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)12,"domain_id",(byte)102,"domain_detail_data", typeof(TELNERIO.Common.MediumGuildDef.DomainDetailData)};

			public override ushort messageID() {
				return 32108;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Single-int change message like NotifyChangeFund, with the field named wood and ID 32109.
		/// </summary>
		public class NotifyChangeWood: PKit.Message {
			public const ushort __MSGID__ = 32109;
			public const uint __VHASH__ = 3993789947u;
			 public int wood;

			 public NotifyChangeWood()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)13,"wood"};

			public override ushort messageID() {
				return 32109;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Single-int change message with the field named mine and ID 32110.
		/// </summary>
		public class NotifyChangeMine: PKit.Message {
			public const ushort __MSGID__ = 32110;
			public const uint __VHASH__ = 4074531148u;
			 public int mine;

			 public NotifyChangeMine()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)13,"mine"};

			public override ushort messageID() {
				return 32110;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Single-int change message with the field named jade and ID 32111.
		/// </summary>
		public class NotifyChangeJade: PKit.Message {
			public const ushort __MSGID__ = 32111;
			public const uint __VHASH__ = 4105442009u;
			 public int jade;

			 public NotifyChangeJade()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)13,"jade"};

			public override ushort messageID() {
				return 32111;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// is_target is a flag sent with the other group's id and name. The class only carries it
		/// and gives it no meaning of its own.
		/// </summary>
		public class NotifyDeclareWarManor: PKit.Message {
			public const ushort __MSGID__ = 32112;
			public const uint __VHASH__ = 3961837021u;
			 public bool is_target;
			 public ulong mg_id;
			 public string mg_name;

			 public NotifyDeclareWarManor()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)1,"is_target",(byte)16,"mg_id",(byte)31,"mg_name"};

			public override ushort messageID() {
				return 32112;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// NotifyMGWarFightFinished, NotifyGiveUpDomain and NotifyMGWarFinish each carry only a
		/// ushort domain_id, with identical two-element metadata. They differ only in ID and hash.
		/// </summary>
		public class NotifyMGWarFightFinished: PKit.Message {
			public const ushort __MSGID__ = 32113;
			public const uint __VHASH__ = 924791092u;
			 public ushort domain_id;

			 public NotifyMGWarFightFinished()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)12,"domain_id"};

			public override ushort messageID() {
				return 32113;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Uses the field names mg_id and mg_name, not the tar_ prefix used by the relation
		/// messages.
		/// </summary>
		public class ReplyMGWarTargetData: PKit.Message {
			public const ushort __MSGID__ = 32114;
			public const uint __VHASH__ = 1572417879u;
			 public ushort domain_id;
			 public ulong mg_id;
			 public string mg_name;

			 public ReplyMGWarTargetData()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)12,"domain_id",(byte)16,"mg_id",(byte)31,"mg_name"};

			public override ushort messageID() {
				return 32114;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// declare_protect_expire_time is the file's only uint field, ranging from 0 to 4294967295.
		/// Tag 14 appears nowhere else.
		/// </summary>
		public class NotifyChangeDeclareProtectExpireTime: PKit.Message {
			public const ushort __MSGID__ = 32115;
			public const uint __VHASH__ = 800540522u;
			 public uint declare_protect_expire_time;

			 public NotifyChangeDeclareProtectExpireTime()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)14,"declare_protect_expire_time"};

			public override ushort messageID() {
				return 32115;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Combines a domain id, a signed int bid and an is_real_occupied flag that also appears in
		/// NotifyDomainRealOccupiedChange.
		/// </summary>
		public class NotifyDomainDeclareSuccess: PKit.Message {
			public const ushort __MSGID__ = 32116;
			public const uint __VHASH__ = 1218127127u;
			 public ushort domain_id;
			 public int bid_mg_fund;
			 public bool is_real_occupied;

			 public NotifyDomainDeclareSuccess()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)12,"domain_id",(byte)13,"bid_mg_fund",(byte)1,"is_real_occupied"};

			public override ushort messageID() {
				return 32116;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Same single domain_id layout as NotifyMGWarFightFinished, under ID 32117.
		/// </summary>
		public class NotifyGiveUpDomain: PKit.Message {
			public const ushort __MSGID__ = 32117;
			public const uint __VHASH__ = 1817885480u;
			 public ushort domain_id;

			 public NotifyGiveUpDomain()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)12,"domain_id"};

			public override ushort messageID() {
				return 32117;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Same single domain_id layout, under ID 32118.
		/// </summary>
		public class NotifyMGWarFinish: PKit.Message {
			public const ushort __MSGID__ = 32118;
			public const uint __VHASH__ = 2359353002u;
			 public ushort domain_id;

			 public NotifyMGWarFinish()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)12,"domain_id"};

			public override ushort messageID() {
				return 32118;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Carries the group id as well as activity_id. The field is snake_case here, so its
		/// metadata string differs from the ActivityID used by the other activity messages.
		/// </summary>
		public class NotifyMGActivityStop: PKit.Message {
			public const ushort __MSGID__ = 32119;
			public const uint __VHASH__ = 285424485u;
			 public ulong mg_id;
			 public ushort activity_id;

			 public NotifyMGActivityStop()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)16,"mg_id",(byte)12,"activity_id"};

			public override ushort messageID() {
				return 32119;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Single-int change message, matching the layout of NotifyChangeFund, with ID 32120.
		/// </summary>
		public class NotifyChangeMGCombatValue: PKit.Message {
			public const ushort __MSGID__ = 32120;
			public const uint __VHASH__ = 2924144543u;
			 public int combat_value;

			 public NotifyChangeMGCombatValue()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)13,"combat_value"};

			public override ushort messageID() {
				return 32120;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// Reports a domain id and its is_real_occupied flag, which is false after construction
		/// until a sender sets it.
		/// </summary>
		public class NotifyDomainRealOccupiedChange: PKit.Message {
			public const ushort __MSGID__ = 32121;
			public const uint __VHASH__ = 214328158u;
			 public ushort domain_id;
			 public bool is_real_occupied;

			 public NotifyDomainRealOccupiedChange()
			{
			}

			public static readonly object[] __META__ = new object[]{(byte)12,"domain_id",(byte)1,"is_real_occupied"};

			public override ushort messageID() {
				return 32121;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
		/// <summary>
		/// The only list of a primitive type in the file. Each entry is a ushort domain id, and
		/// duplicates are not prevented here.
		/// </summary>
		public class NotifyYourMGDomainList: PKit.Message {
			public const ushort __MSGID__ = 32122;
			public const uint __VHASH__ = 563843943u;
			 public System.Collections.Generic.List<ushort> domain_list;

			 public NotifyYourMGDomainList()
			{
			}

			/// <summary>
			/// For a primitive list the array is 111, the element tag 12 and the name, with no
			/// trailing Type: three elements instead of the four used for class-element lists.
			/// </summary>
			public static readonly object[] __META__ = new object[]{(byte)111,(byte)12,"domain_list"};

			public override ushort messageID() {
				return 32122;
			}

			public override uint versionHash() {
				return __VHASH__;
			}

			public override object[] metaData() {
				return __META__;
			}
		}
	}
