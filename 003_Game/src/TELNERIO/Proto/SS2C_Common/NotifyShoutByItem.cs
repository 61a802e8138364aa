/*
 * Delivers a loudspeaker message: its style, text and speaker, plus faction for battlefield
 * shouts, VIP level for VIP shouts, and a list of pets. The two text fields and the pet list are
 * reference types left null by the constructor.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using System.Collections.Generic;
	using PKit;
	
	/*
	 * 通知客户端喇叭信息
	 */
	public class NotifyShoutByItem : Message
	{
	
		public new const ushort __MSGID__ = 6126;
	
		public new const uint __VHASH__ = 3232891210;
	
	
		//喇叭样式枚举，定义在ESpeakerStyle
		public ushort style;
	
		//发言内容
		public string content;
	
		//发言人ID
		public ulong speaker_id;
	
		//发言人名称
		public string speaker_name;
	
		//发言者阵营信息，战场喇叭时用，详见EUSFactionType.
		public ushort faction_type;
	
		//发言者VIP信息，Vip喇叭时用
		public ushort vip_level;
	
		//宠物列表，最多四个
		public List<TELNERIO.Common.PetInstDef.PetInst> pets;
	
	
		public NotifyShoutByItem()
		{
		}
	
		/// <summary>
		/// The pet list entry names PetInst by typeof, and content and speaker_name share the same
		/// tag. Field order here must follow the declarations above.
		/// </summary>
		public static readonly object[] __META__ = new object[] {
			BaseType.US, "style",
			BaseType.ST, "content",
			BaseType.UL, "speaker_id",
			BaseType.ST, "speaker_name",
			BaseType.US, "faction_type",
			BaseType.US, "vip_level",
			BaseType.LS, BaseType.MB, "pets", typeof(TELNERIO.Common.PetInstDef.PetInst)
		};
	
		public override ushort messageID()
		{
			return __MSGID__;
		}
	
		public override uint versionHash()
		{
			return __VHASH__;
		}
	
		public override object[] metaData()
		{
			return __META__;
		}
	}
}
