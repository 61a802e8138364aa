/*
 * Holds quest progress records and their limits. QuestData tracks one quest's timer, status,
 * condition log and ring, and LoopQuestData tracks a looping quest's cycle position. QuestCD holds
 * a remaining cooldown, FinishedQuestData holds a completion count with a status, and
 * QuestTraceData holds one traced quest ID. Each record reports its layout through metaData as
 * type tags and names in field order.
 */
using System;
using System.Collections.Generic;
using PKit;
using Ark4;

namespace TELNERIO.Common.QuestDataDef
{

	public class _
    {
		public const uint QUEST_MAX_ACCEPTED_COUNT = 50;		// 最大接任务数
		public const uint QUEST_MAX_FINISHED_COUNT = 2048;		// 最大完成任务数
		public const uint QUEST_MAX_LOOP_LOG_COUNT = 50;		// 最大保留每轮任务完成情况数
		public const uint QUEST_MAX_TRACE_COUNT = 10;			// 最大追踪表大小
		public const uint QUEST_MAX_CAN_ACCEPTED_COUNT = 20;	// 同一时刻可以同时接取的最大任务个数
		public const uint QUEST_LOOP_CD = 0;					// 完成一轮循环任务后接取下一轮循环任务的CD
    }

	// 任务状态
	public class QuestDataStatus
	{
		public const int PROCEED = 1;		// 正在进行
		public const int CAN_SUBMIT = 2;	// 可以提交
		public const int FAILED = 3;		// 失败
	}

	public class FinishDataStatus
    {
		/// <summary>
		/// These equal QuestDef.QuestResetType.DAILY and WEEKLY (1 and 2), but that class also has
		/// NONE at 0, which has no counterpart here.
		/// </summary>
		public const int DAILY_RESET = 1;
		public const int WEEKLY_RESET = 2;
    }

	// 通用任务数据
	public class QuestData : Struct
    {
		public const uint __VHASH__ = 2761165131;

		public ushort		quest_id;
		public int			remain_time;					// 剩余时间 单位：秒
		public ushort		status;							// 任务状态
		/// <summary>
		/// The constructor leaves both List fields null, so code reading fc_logs or
		/// loop_sequence_ids has to allocate or null-check them first.
		/// </summary>
		public List<ushort>	fc_logs;						// finish condition 日志 下标对应各个group
		public ushort		cur_ring;						// 循环任务当前环数（不是待完成下一个环数）
		public List<ushort>	loop_sequence_ids;				// 当前环节的任务序列ID列表

		public QuestData() { }

        /// <summary>
        /// List fields take three entries (ArrayStruct, the element tag and the name), so this
        /// array cannot be read as fixed two-entry pairs.
        /// </summary>
        public static readonly object[] __META__ = new object[]
        {
			T.UnsignedInt16, "quest_id",
			T.Int32, "remain_time",
			T.UnsignedInt16, "status",
			T.ArrayStruct, T.UnsignedInt16, "fc_logs",
			T.UnsignedInt16, "cur_ring",
			T.ArrayStruct, T.UnsignedInt16, "loop_sequence_ids"
		};

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	// 循环任务数据
	public class LoopQuestData : Struct
    {
		public const uint __VHASH__ = 833135779;

		public ushort quest_id;
		public ushort cur_cycle;						// 当前环数
		public ushort cur_cycle_ring_finished_total;	// 本环累计完成环数
		public ushort last_finished_ring;				// 上个完成的环数
		public List<ushort> loop_sequence_ids;			// 当前环节任务序列ID列表

		public LoopQuestData() { }

        public static readonly object[] __META__ = new object[]
        {
			T.UnsignedInt16, "quest_id",
			T.UnsignedInt16, "cur_cycle",
			T.UnsignedInt16, "cur_cycle_ring_finished_total",
			T.UnsignedInt16, "last_finished_ring",
			T.ArrayStruct, T.UnsignedInt16, "loop_sequence_ids"
        };

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	// 任务CD数据
	public class QuestCD : Struct
	{

		public const uint __VHASH__ = 3265508091;

		public ushort	quest_id;
		/// <summary>
		/// remain_cd is a uint, unlike the signed QuestData.remain_time, so counting it below zero
		/// in unchecked arithmetic wraps to a large value instead of going negative.
		/// </summary>
		public uint		remain_cd;			// 剩余CD时间 单位：秒

		public QuestCD() { }

		public static readonly object[] __META__ = new object[]
		{
			T.UnsignedInt16, "quest_id",
			T.UInt32, "remain_cd"
		};

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	// 完成任务数据
	public class FinishedQuestData : Struct
	{

		public const uint __VHASH__ = 1982320140;

		public ushort quest_id;
		public ushort finish_count;			// 完成次数
		public ushort status;				// 状态： daily_status

		public FinishedQuestData() { }

		public static readonly object[] __META__ = new object[]
		{
			T.UnsignedInt16, "quest_id",
			T.UnsignedInt16, "finish_count",
			T.UnsignedInt16, "status"
		};

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}

	// 任务追踪信息
	public class QuestTraceData : Struct
	{

		public const uint __VHASH__ = 912089621;

		public ushort quest_id;				// 任务ID

		public QuestTraceData() { }

		public static readonly object[] __META__ = new object[]
		{
			T.UnsignedInt16, "quest_id"
		};

		public override uint versionHash() { return __VHASH__; }
		public override object[] metaData() { return __META__; }
	}
}
