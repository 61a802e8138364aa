/*
 * Declares the quest requests that a client sends, ten classes with consecutive ids from 3301 to
 * 3310. Most identify a quest by a ushort quest_id. Some add a ulong npc_aoi_id for the NPC
 * involved, and the submit request also carries two ushort indexes. One message sends a list of
 * QuestTraceData objects, which is why TELNERIO.Common.QuestDataDef and System.Collections.Generic
 * are imported. Each class returns its constant id, constant hash and static metadata array
 * through the Message overrides.
 */
using PKit;
using PKitAuto;
using System.Collections.Generic;
using TELNERIO.Common.QuestDataDef;
namespace TELNERIO.Proto.C2SS_Quest
{
	public class AutoTransferStart:Message
	{
		/// <summary>
		/// First id of the quest block, carrying the shared AutoTransferStart hash.
		/// </summary>
		public const ushort __MSGID__ = 3301;
		public const uint __VHASH__ = 2589779283u;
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
			return AutoTransferStart.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Quest
{
	public class RequestAcceptQuest:Message
	{
		public const ushort __MSGID__ = 3302;
		public const uint __VHASH__ = 3625422160u;
		public ushort quest_id;
		/// <summary>
		/// A ulong id with tag 16; it names the NPC the quest is accepted from.
		/// </summary>
		public ulong npc_aoi_id;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)12, "quest_id", (byte)16, "npc_aoi_id" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestAcceptQuest.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Quest
{
	public class RequestDropQuest:Message
	{
		public const ushort __MSGID__ = 3303;
		public const uint __VHASH__ = 241276327u;
		public ushort quest_id;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)12, "quest_id" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestDropQuest.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Quest
{
	public class RequestSubmitQuest:Message
	{
		public const ushort __MSGID__ = 3304;
		public const uint __VHASH__ = 2403102200u;
		public ushort quest_id;
		public ulong npc_aoi_id;
		/// <summary>
		/// With choice_idx, this selects among the options when submitting; both are ushort indexes
		/// that this class does not range-check.
		/// </summary>
		public ushort fc_group_idx;
		public ushort choice_idx;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)12, "quest_id", (byte)16, "npc_aoi_id", (byte)12, "fc_group_idx", (byte)12, "choice_idx" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestSubmitQuest.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Quest
{
	/// <summary>
	/// Carries trace data from the client rather than asking for an action. Its name keeps the
	/// spelling Tarce exactly as it appears here.
	/// </summary>
	public class NotifyUpdateQuestTarce:Message
	{
		public const ushort __MSGID__ = 3305;
		public const uint __VHASH__ = 2424728047u;
		/// <summary>
		/// A list of QuestTraceData, a type from TELNERIO.Common.QuestDataDef.
		/// </summary>
		public List<QuestTraceData> traces;
		#region __META__
		/// <summary>
		/// A list of class objects needs four entries: tag 111, element tag 102, the field name,
		/// and then the element Type. The Type is the only place that names QuestTraceData, so
		/// changing the element type means updating it too.
		/// </summary>
		public static readonly object[] __META__ = new object[] { (byte)111, (byte)102, "traces", typeof(QuestTraceData)};
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return NotifyUpdateQuestTarce.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Quest
{
	public class RequestQuestTransfer:Message
	{
		public const ushort __MSGID__ = 3306;
		public const uint __VHASH__ = 4025877824u;
		public ushort quest_id;
		/// <summary>
		/// A ushort selector sent with the quest id; this class accepts any value.
		/// </summary>
		public ushort quest_transfer_type;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)12, "quest_id", (byte)12, "quest_transfer_type" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestQuestTransfer.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Quest
{
	public class RequestDirectAccept:Message
	{
		public const ushort __MSGID__ = 3307;
		public const uint __VHASH__ = 3056166299u;
		public ushort quest_id;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)12, "quest_id" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestDirectAccept.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Quest
{
	/// <summary>
	/// Only the quest id is sent; there is no extra option field.
	/// </summary>
	public class RequestReset:Message
	{
		public const ushort __MSGID__ = 3308;
		public const uint __VHASH__ = 1318501810u;
		public ushort quest_id;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)12, "quest_id" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestReset.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Quest
{
	public class RequestDirectSubmit:Message
	{
		public const ushort __MSGID__ = 3309;
		public const uint __VHASH__ = 2875566951u;
		public ushort quest_id;
		#region __META__
		public static readonly object[] __META__ = new object[] { (byte)12, "quest_id" };
		#endregion __META__
		#region virtual
		public override ushort messageID() {
			return __MSGID__;
		}
		public override uint versionHash() {
			return __VHASH__;
		}
		public override object[] metaData() {
			return RequestDirectSubmit.__META__;
		}
		#endregion virtual
	}
}
namespace TELNERIO.Proto.C2SS_Quest
{
	public class AutoTransferEnd:Message
	{
		/// <summary>
		/// Ends the quest block at 3310, sharing the AutoTransferEnd hash with the other
		/// namespaces.
		/// </summary>
		public const ushort __MSGID__ = 3310;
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
