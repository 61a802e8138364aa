/*
 * Defines nine message types that a client sends about martial-art skills. Each one derives from
 * Message and has a fixed id from 3103 to 3111, a version hash, and a metadata array that lists
 * its payload fields. The three overrides in each class only return these static values. Code
 * holding a plain Message reference can therefore read the id, hash and field layout without
 * knowing the concrete type. The payload is carried in plain public fields, which the sender fills
 * before the message is used.
 */
using PKit;
using PKitAuto;
namespace TELNERIO.Proto.C2SS_MartialArt
{
	/// <summary>
	/// Carries a skill id and a flag; the flag keeps the name is_auot exactly as the metadata
	/// string spells it.
	/// </summary>
	public class RequestUnderstandSkill:Message
	{
		/// <summary>
		/// Ids in this namespace run in one consecutive block, 3103 through 3111. Other namespaces
		/// reuse the same class names with different ids, so a new id here must stay clear of every
		/// sibling block.
		/// </summary>
		public const ushort __MSGID__ = 3103;
		/// <summary>
		/// The version hash is a fixed constant returned as is; nothing in these classes computes
		/// it from the fields.
		/// </summary>
		public const uint __VHASH__ = 1637142794u;
		public ushort skill_id;
		/// <summary>
		/// Defaults to false when the sender does not set it.
		/// </summary>
		public bool is_auot;
		#region __META__
		/// <summary>
		/// Entries alternate between a type tag and a field name, in field declaration order: tag
		/// 12 sits beside the ushort skill_id and tag 1 beside the bool is_auot. Adding, renaming
		/// or reordering a field means editing this array in step, or the two will disagree.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)12, "skill_id", (byte)1, "is_auot" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		/// <summary>
		/// Returns the shared static array itself, not a copy. readonly only stops the field from
		/// being reassigned, so writing into the returned array would change the metadata for every
		/// instance of this class.
		/// </summary>
		public override object[] metaData() {
			return RequestUnderstandSkill.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_MartialArt
{
	public class RequestClearMartialArtCD:Message
	{
		public const ushort __MSGID__ = 3104;
		public const uint __VHASH__ = 2995229021u;
		#region __META__
		/// <summary>
		/// An empty array means the message carries no payload fields, only its id and hash.
		/// </summary>
		public static readonly object[] __META__ = new object[] {  };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestClearMartialArtCD.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_MartialArt
{
	public class RequestChangeEFMaxPercent:Message
	{
		public const ushort __MSGID__ = 3105;
		public const uint __VHASH__ = 2808586777u;
		/// <summary>
		/// Any ushort value from 0 to 65535 can be placed here; nothing in this class checks that
		/// it is a sensible percentage.
		/// </summary>
		public ushort EF_max_percent;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)12, "EF_max_percent" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestChangeEFMaxPercent.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_MartialArt
{
	public class RequestLearnSpecialJobSkill:Message
	{
		public const ushort __MSGID__ = 3106;
		public const uint __VHASH__ = 1000402660u;
		/// <summary>
		/// A bare ushort id; which table it indexes is not fixed by this class.
		/// </summary>
		public ushort id;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)12, "id" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestLearnSpecialJobSkill.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_MartialArt
{
	public class RequestThinkSelfCreateSkill:Message
	{
		public const ushort __MSGID__ = 3107;
		public const uint __VHASH__ = 2479844948u;
		#region __META__
		public static readonly object[] __META__ = new object[] {  };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestThinkSelfCreateSkill.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_MartialArt
{
	public class RequestResearchSelfCreateSkill:Message
	{
		public const ushort __MSGID__ = 3108;
		public const uint __VHASH__ = 179474128u;
		#region __META__
		public static readonly object[] __META__ = new object[] {  };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestResearchSelfCreateSkill.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_MartialArt
{
	public class RequestBuyResearchSelfCreateSkillCount:Message
	{
		public const ushort __MSGID__ = 3109;
		public const uint __VHASH__ = 305176194u;
		#region __META__
		public static readonly object[] __META__ = new object[] {  };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestBuyResearchSelfCreateSkillCount.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_MartialArt
{
	public class RequestSelfCreateSkillResearchOperate:Message
	{
		public const ushort __MSGID__ = 3110;
		public const uint __VHASH__ = 2907433465u;
		/// <summary>
		/// A single flag selects between the two operations; false is the default if the sender
		/// leaves it unset.
		/// </summary>
		public bool op_is_research_self_create_skill;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)1, "op_is_research_self_create_skill" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestSelfCreateSkillResearchOperate.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_MartialArt
{
	/// <summary>
	/// Has the same class name and the same hash, 2296468483u, as the AutoTransferEnd classes in
	/// the PVP, pet, quest, redeem-code and securicar namespaces. Only the namespace and the id
	/// 3111 tell them apart, so a file that imports two of these namespaces must write the name in
	/// full.
	/// </summary>
	public class AutoTransferEnd:Message
	{
		public const ushort __MSGID__ = 3111;
		public const uint __VHASH__ = 2296468483u;
		#region __META__
		public static readonly object[] __META__ = new object[] {  };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return AutoTransferEnd.__META__;
		}
		#endregion virtual
	}
}
