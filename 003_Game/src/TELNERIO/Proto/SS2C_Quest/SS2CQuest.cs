/*
 * Declares two plain int constant sets, QuestAction and TransferResult, which sit outside PKit.
 * Alongside them are the quest messages 7301 and 7302 and two PKit.Struct types used inside
 * NotifyInitQuest. NotifyInitQuest bundles four lists: accepted quests, loop-quest logs, traces
 * and finished quests. Each list is described in its table by a 111 code, code 102, the field name
 * and the element type.
 */
namespace TELNERIO.Proto.SS2C_Quest
{

	public class QuestAction
	{
		public const int NONE = 0;
		public const int ACCEPT = 1;
		public const int SUBMIT = 2;
	}


	public class TransferResult
	{
		/// <summary>
		/// Zero is NONE in both constant sets. The other TransferResult values are the nonzero
		/// codes 1 to 3.
		/// </summary>
		public const int NONE = 0;
		public const int SMONEY_NOT_ENOUGTH = 1;
		public const int VIP_LIMIT = 2;
		public const int STATUS_ERROR = 3;
	}


	public class AutoTransferStart : PKit.Message
	{
		public const ushort __MSGID__ = 7301;
		public const uint __VHASH__ = 2589779283;
		public AutoTransferStart(){}
		public static readonly object[] __META__ = new object[0];
		public override ushort messageID(){return 7301;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	/// <summary>
	/// A struct with no message ID, used here as the element type of NotifyInitQuest.finisheds.
	/// </summary>
	public class FinishQuest : PKit.Struct
	{
		public const uint __VHASH__ = 1034306718;
		public ushort quest_id;
		public ushort finish_count;
		public FinishQuest(){}
		public static readonly object[] __META__ = new object[]{(byte)12, "quest_id",
 (byte)12, "finish_count"
		};
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class LoopQuestLog : PKit.Struct
	{
		public const uint __VHASH__ = 114772046;
		public ushort quest_id;
		public ushort cur_cycle;
		public ushort cur_cycle_ring_finished_total;
		public LoopQuestLog(){}
		public static readonly object[] __META__ = new object[]{(byte)12, "quest_id",
 (byte)12, "cur_cycle",
 (byte)12, "cur_cycle_ring_finished_total"
		};
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}


	public class NotifyInitQuest : PKit.Message
	{
		public const ushort __MSGID__ = 7302;
		public const uint __VHASH__ = 689917676;
		/// <summary>
		/// All four lists are null on a new message, because the constructor assigns nothing.
		/// </summary>
		public System.Collections.Generic.List<TELNERIO.Common.QuestDataDef.QuestData> accepteds;
		public System.Collections.Generic.List<LoopQuestLog> loop_logs;
		public System.Collections.Generic.List<TELNERIO.Common.QuestDataDef.QuestTraceData> traces;
		public System.Collections.Generic.List<FinishQuest> finisheds;
		public NotifyInitQuest(){}
		/// <summary>
		/// Four list entries of four elements each, sixteen in all. Two element types are the local
		/// LoopQuestLog and FinishQuest structs, and two come from TELNERIO.Common.QuestDataDef.
		/// </summary>
		public static readonly object[] __META__ = new object[]{(byte)111, (byte)102, "accepteds", typeof(TELNERIO.Common.QuestDataDef.QuestData),
 (byte)111, (byte)102, "loop_logs", typeof(LoopQuestLog),
 (byte)111, (byte)102, "traces", typeof(TELNERIO.Common.QuestDataDef.QuestTraceData),
 (byte)111, (byte)102, "finisheds", typeof(FinishQuest)
		};
		public override ushort messageID(){return 7302;}
		public override uint versionHash(){return __VHASH__;}
		public override object[] metaData(){return __META__;}
	}
}
