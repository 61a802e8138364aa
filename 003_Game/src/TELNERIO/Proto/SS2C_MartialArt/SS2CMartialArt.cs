/*
 * Declares the five SS2C_MartialArt messages, numbered 7111 to 7115 with no gaps. Each one is a
 * PKit.Message with public fields and three overrides: messageID returns a fixed ID, versionHash
 * returns the class's __VHASH__ constant, and metaData returns the static __META__ table. Each
 * table entry is a type code followed by the field's name, in the order the fields are declared.
 * Code 102 entries also carry a typeof for the nested class.
 */
namespace TELNERIO.Proto.SS2C_MartialArt
{

	public class NotifyUpdateSkillLeave : PKit.Message
	{
		public const ushort __MSGID__ = 7111;
		public const uint __VHASH__ = 4103268449;
		public ushort array_idx;
		public ushort skill_leave;
		public ushort update_leave_index;
		public NotifyUpdateSkillLeave(){}
		/// <summary>
		/// The names are exact field-name strings. If a field is renamed without editing its string
		/// here, the table will name a field that no longer exists.
		/// </summary>
		public static readonly object[] __META__ = new object[]{(byte)12, "array_idx",
 (byte)12, "skill_leave",
 (byte)12, "update_leave_index"
		};
		/// <summary>
		/// Returns the literal 7111 rather than __MSGID__, although both hold the same number.
		/// Renumbering the message means editing both places.
		/// </summary>
		public override ushort messageID(){return 7111;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class ReplyThinkSelfCreateSkill : PKit.Message
	{
		public const ushort __MSGID__ = 7112;
		public const uint __VHASH__ = 3434965521;
		public ushort result;
		public ushort to_research_self_create_skill;
		public bool is_research_self_create_skill;
		public ReplyThinkSelfCreateSkill(){}
		public static readonly object[] __META__ = new object[]{(byte)12, "result",
 (byte)12, "to_research_self_create_skill",
 (byte)1, "is_research_self_create_skill"
		};
		public override ushort messageID(){return 7112;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class ReplyResearchSelfCreateSkill : PKit.Message
	{
		public const ushort __MSGID__ = 7113;
		public const uint __VHASH__ = 1135374064;
		public TELNERIO.Common.SkillInstDef.SkillInst inst;
		public ushort result;
		public ReplyResearchSelfCreateSkill(){}
		/// <summary>
		/// The nested SkillInst entry takes three slots (code, name, type), so this table has five
		/// elements, not four.
		/// </summary>
		public static readonly object[] __META__ = new object[]{(byte)102, "inst", typeof(TELNERIO.Common.SkillInstDef.SkillInst),
 (byte)12, "result"
		};
		public override ushort messageID(){return 7113;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class ReplySelfCreateSkillResearchOperate : PKit.Message
	{
		public const ushort __MSGID__ = 7114;
		public const uint __VHASH__ = 849519735;
		public bool is_research_self_create_skill;
		public ushort to_research_self_create_skill;
		public ReplySelfCreateSkillResearchOperate(){}
		/// <summary>
		/// Carries the same two fields as ReplyThinkSelfCreateSkill, but declared and listed in the
		/// opposite order. The table follows this class's own declaration order.
		/// </summary>
		public static readonly object[] __META__ = new object[]{(byte)1, "is_research_self_create_skill",
 (byte)12, "to_research_self_create_skill"
		};
		public override ushort messageID(){return 7114;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class AutoTransferEnd : PKit.Message
	{
		public const ushort __MSGID__ = 7115;
		public const uint __VHASH__ = 2296468483;
		public AutoTransferEnd(){}
		public static readonly object[] __META__ = new object[0];
		public override ushort messageID(){return 7115;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}
}
