/*
 * Declares the C2SS_MAIL message types: three Message subclasses with IDs 21100 to 21102, of which
 * only RequestWriteMail carries fields. The overrides return class constants only.
 */
using System;
using System.Collections.Generic;
using PKit;
using TELNERIO.Proto;
using TELNERIO.Common.GuildDef;
using TELNERIO.Common.GuildWarDef;
using TELNERIO.Common.MailDef;
using TELNERIO.Common.RelationDef;


namespace TELNERIO.Proto.C2SS_MAIL
{

	public class AutoTransferStart : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 21100;
		public const uint __VHASH__ = 2589779283;

#endregion

		public AutoTransferStart() {}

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

	public class RequestWriteMail : Message
	{
#region constants and variables

		public const ushort __MSGID__ = 21101;
		public const uint __VHASH__ = 3435824686;

		public System.UInt64 receiver_id;                   // 收件Id
		public System.String title;                    // 标题
		public System.String content;                    // 邮件内容
		/// <summary>
		/// money and smoney are Int32, signed unlike the other numeric fields in these files, and
		/// __META__ tags them 13.
		/// </summary>
		public System.Int32 money;                   // 绑定金币
		public System.Int32 smoney;                   // 绑定代币
		/// <summary>
		/// Both lists are null until assigned, because the constructor is empty.
		/// </summary>
		public List<MailItemSlot> item_slots;                   // 选择的物品列表
		public List<MailPetSlot> pet_slots;                   // 选择的宠物列表

#endregion

		public RequestWriteMail() {}

		/// <summary>
		/// Each list entry takes four elements: 111, then 102, then the name, then the element type
		/// via typeof. Each plain field takes only two, a tag and a name.
		/// </summary>
		public static readonly object[] __META__ = new object[] { 
			(byte)16, "receiver_id", (byte)31, "title", (byte)31, "content", (byte)13, "money", (byte)13, "smoney", (byte)111, (byte)102, "item_slots", typeof(MailItemSlot), (byte)111, (byte)102, "pet_slots", typeof(MailPetSlot)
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

	public class AutoTransferEnd : Message
	{
#region constants and variables

		/// <summary>
		/// Closes the run at 21102 with the shared AutoTransferEnd hash.
		/// </summary>
		public const ushort __MSGID__ = 21102;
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

	// End of message C2SS_MAIL
}
