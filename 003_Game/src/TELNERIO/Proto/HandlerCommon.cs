/*
 * Declares the S2C_Common server messages, IDs 30100 to 30106, with the same layout as the
 * battle-field messages: public fields, a static __META__ array of tags and names in field order,
 * and overrides that return the ID, hash and array. Five of the seven carry request fields that
 * name a sender or a receiver by ulong ID, string name or both, alongside ushort type and result
 * or error codes.
 */
namespace TELNERIO.Proto
{
	namespace S2C_Common
	{
		/// <summary>
		/// Has no fields and an empty __META__, so its ID alone is its content.
		/// </summary>
		public class AutoTransferStart : PKit.Message
		{
			public const ushort __MSGID__ = 30100;
			public const uint __VHASH__ = 2589779283;

			public AutoTransferStart()
			{
			}


			public static readonly new object[] __META__ = new object[]{};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class ReplySubmitRequest : PKit.Message
		{
			public const ushort __MSGID__ = 30101;
			public const uint __VHASH__ = 617924599;

			public ReplySubmitRequest()
			{
			}

			public ushort result_code;
			public ushort request_type;
			public ulong receiver_id;
			public string receiver_name;

			/// <summary>
			/// result_code here and error_code in ReplyAnswerRequest are both ushort fields tagged
			/// 12 and differ only in name.
			/// </summary>
			public static readonly new object[] __META__ = new object[]{(byte)12, "result_code", (byte)12, "request_type", (byte)16, "receiver_id", (byte)31, "receiver_name"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		/// <summary>
		/// Carries the request type and sub-type plus the sender's ID, name, job, level, combat
		/// value and a second name in sender_other_name.
		/// </summary>
		public class NotifyDeliverRequest : PKit.Message
		{
			public const ushort __MSGID__ = 30102;
			public const uint __VHASH__ = 2526506524;

			public NotifyDeliverRequest()
			{
			}

			public ushort request_type;
			public ushort request_sub_type;
			public ulong sender_id;
			public string sender_name;
			public ushort sender_job;
			public ushort sender_level;
			public int sender_combat_value;
			public string sender_other_name;

			/// <summary>
			/// Eight entries in declaration order. sender_combat_value is the only int (13) among
			/// the ushort (12), ulong (16) and string (31) fields.
			/// </summary>
			public static readonly new object[] __META__ = new object[]{(byte)12, "request_type", (byte)12, "request_sub_type", (byte)16, "sender_id", (byte)31, "sender_name", (byte)12, "sender_job", (byte)12, "sender_level", (byte)13, "sender_combat_value", (byte)31, "sender_other_name"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class ReplyAnswerRequest : PKit.Message
		{
			public const ushort __MSGID__ = 30103;
			public const uint __VHASH__ = 3688761740;

			public ReplyAnswerRequest()
			{
			}

			public ushort error_code;
			public ushort request_type;
			public ulong sender_id;
			public string sender_name;

			public static readonly new object[] __META__ = new object[]{(byte)12, "error_code", (byte)12, "request_type", (byte)16, "sender_id", (byte)31, "sender_name"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyAnswerRequestFail : PKit.Message
		{
			public const ushort __MSGID__ = 30104;
			public const uint __VHASH__ = 1423128452;

			public NotifyAnswerRequestFail()
			{
			}

			public string receiver_name;

			public static readonly new object[] __META__ = new object[]{(byte)31, "receiver_name"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyDeliverDeclineAnswer : PKit.Message
		{
			public const ushort __MSGID__ = 30105;
			public const uint __VHASH__ = 1559459153;

			public NotifyDeliverDeclineAnswer()
			{
			}

			public ushort request_type;
			public ulong receiver_id;
			public string receiver_name;

			public static readonly new object[] __META__ = new object[]{(byte)12, "request_type", (byte)16, "receiver_id", (byte)31, "receiver_name"};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

		public class NotifyRoleCDs : PKit.Message
		{
			public const ushort __MSGID__ = 30106;
			public const uint __VHASH__ = 885815764;

			public NotifyRoleCDs()
			{
			}

			public System.Collections.Generic.List<TELNERIO.Common.UnitCDDef.ProtoUnitCD> cds;

			/// <summary>
			/// A list of ProtoUnitCD objects from TELNERIO.Common.UnitCDDef, written as 111, 102,
			/// name and typeof. The list stays null until assigned.
			/// </summary>
			public static readonly new object[] __META__ = new object[]{(byte)111, (byte)102, "cds", typeof(TELNERIO.Common.UnitCDDef.ProtoUnitCD)};
			public override ushort messageID() { return __MSGID__; }
			public override uint versionHash() { return __VHASH__; }
			public override object[] metaData() { return __META__; }

		}

	}
}
